/*
 * Displays one resource's value and refreshes it whenever the observed model changes.
 */
using ElroRia.Millennium.Stats.Resources;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.Hud.Widgets.HudHeader
{
	public sealed class ResourceBarEntry : MonoObserver<ResourceModel>
	{
		[SerializeField] private Text _resourceTxt = default;
		
		private ResourceModel _model;

		public ResourceModel Model
		{
			get => _model;
			// Drops observation of the previous model before observing the new one, and renders
			// the new value at once rather than waiting for its first change; assigning null just
			// stops observing and leaves the last text shown.
			set
			{
				if (_model != null)
				{
					StopObserving();
					_model = null;
				}
				
				_model = value;

				if (_model != null)
				{
					StartObserving(_model, OnModelChanged);
					OnModelChanged(_model);
				}
			}
		}

		private void OnModelChanged(ResourceModel observedObject)
		{
			_resourceTxt.text = observedObject.CurrentValue.ToQuantityString();
		}
	}
}
