/*
 * Controller bound through SetWidget to a widget of Widget subtype T.
 */
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public interface IWidgetController<T> where T : Widget
    {
        void SetWidget(T widget);
    }
}
