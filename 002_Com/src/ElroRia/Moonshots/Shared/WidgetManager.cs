using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Holds the free widgets of a scene (info boxes, position buttons...) under its own transform,
    /// one a widget id. OpenWidget for an id already open closes that one and opens the new model,
    /// so a widget always shows the model it was opened with; CloseWidget closes it.
    /// </summary>
    public class WidgetManager : MonoBehaviour
    {
        private readonly Dictionary<string, Widget> _openWidgets = new Dictionary<string, Widget>();
        /// <summary>
        /// The latest open request of each id still loading or open, so a widget whose load ends
        /// after its id was closed or opened again is closed at once.
        /// </summary>
        private readonly Dictionary<string, object> _requests = new Dictionary<string, object>();

        private void Awake()
        {
            this.Listeners().Add<OpenWidget>(OnOpenWidget)
                .Add<CloseWidget>(OnCloseWidget);
        }

        private void OnDestroy()
        {
            this.Listeners().RemoveAll();
        }

        private void OnOpenWidget(OpenWidget eventData)
        {
            string widgetId = eventData.WidgetId;
            // A reference to an asset the game does not ship names no widget: nothing to open.
            if (widgetId == null)
            {
                return;
            }
            Close(widgetId);
            object request = new object();
            _requests[widgetId] = request;
            AssetProvider.GetWidget(widgetId, eventData.Model, transform)
                .Then(widget =>
                {
                    object latest;
                    if (_requests.TryGetValue(widgetId, out latest) && latest == request)
                    {
                        _openWidgets[widgetId] = widget;
                    }
                    else
                    {
                        widget.Close();
                    }
                });
        }

        private void OnCloseWidget(CloseWidget eventData)
        {
            Close(eventData.WidgetId);
        }

        private void Close(string widgetId)
        {
            if (widgetId == null)
            {
                return;
            }
            _requests.Remove(widgetId);
            Widget widget;
            if (_openWidgets.TryGetValue(widgetId, out widget))
            {
                _openWidgets.Remove(widgetId);
                // A widget that closed itself some other way is not closed twice.
                if (widget != null && widget.IsInitialized)
                {
                    widget.Close();
                }
            }
        }
    }
}
