/*
 * Assistance trigger that opens its container when an OpenScreen event names one of the configured
 * widget types.
 */
using PELSALIA.Millennium.ScriptableTypes;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
	[RequireComponent(typeof(EventHandler))]
	public class OpenScreenAssistanceTrigger : AssistanceTrigger
	{
		// The "Screen" scriptable type is actually the "Widget" scriptable type!

		[SerializeField] [NotNull]
		private ScriptableWidgetType[] _screenToDetect;

		protected override void AddListeners()
		{
			this.Listeners().Add<OpenScreen>(OnOpenScreenEvent);
		}

		protected override void RemoveListeners()
		{
			this.Listeners().RemoveAll();
		}

		private void OnOpenScreenEvent(OpenScreen eventData)
		{
			for (int i = 0; i < _screenToDetect.Length; i++)
			{
				ScriptableWidgetType scriptableWidget = _screenToDetect[i];
				// Matches the widget type's short class Name against WidgetId; the break means a
				// single event opens the container at most once.
				string widgetName = scriptableWidget.GetWidgetType().Name;
				if (widgetName.Equals(eventData.WidgetId))
				{
					OpenContainerAndWaitForDeath();
					break;
				}
			}
		}
	}
}
