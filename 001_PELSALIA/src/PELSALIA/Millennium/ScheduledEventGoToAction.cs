/*
 * Abstract ScriptableObject base for go-to actions. Each asset holds a list of name ids set in the
 * Unity inspector, and each subclass implements GoToAction for a given scheduled event.
 */
using Com.Elroria.Millennium.Protobuf.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
/// <summary> GoTo action for the scheduled events button </summary>
[System.Serializable]
public abstract class ScheduledEventGoToAction : ScriptableObject
{
    #region fields
    [SerializeField] private List<string> _nameIds;
    #endregion fields

    #region properties
    public List<string> NameIds => _nameIds;
    #endregion properties

    #region public methods
    public abstract void GoToAction(ScheduledEvent scheduledEvent);
    #endregion public methods
}
}
