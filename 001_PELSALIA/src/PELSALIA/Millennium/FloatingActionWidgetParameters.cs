/*
 * Empty ScriptableObject base that lets floating action parameters serve as widget models.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class FloatingActionWidgetParameters : ScriptableObject, IWidgetModel
    {
    }
}
