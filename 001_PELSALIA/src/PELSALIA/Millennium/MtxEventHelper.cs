/*
 * Drives the HUD floating button for the scheduled event whose characteristic id equals
 * MtxEventWodId, and exposes that event's price points and booster coefficient. Start registers
 * the component with ScheduledEventsSystem and subscribes to four events. Each handler refreshes
 * the cached _mtxScheduledEvent or checks the timing, then calls UpdateEventButton. That method
 * spawns, updates or disposes the widget in the _buttonSlot slot, and _buttonVisible ensures the
 * spawn request is sent once. ShouldShowEventButton gates the first display on mining rig level
 * and on an activation timestamp plus two configured delays; if that time has not passed yet, one
 * update handler is started to query events again.
 */
using System;
using ElroRia.Millenium.Buildings;
using PELSALIA.Millennium.Hud;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
	public class MtxEventHelper : MonoBehaviour
	{
		[SerializeField] [NotNull] ScriptableGuid _buttonSlot;
		
		[SerializeField] [NotNull] public WodIdAsset MtxEventWodId;
		[SerializeField] [NotNull] public WodIdAsset MtxButtonDisplayDelayId;
		[SerializeField] [NotNull] public WodIdAsset MtxBoosterStartDelayId;
		[SerializeField] [NotNull] public WodIdAsset PremiumSlotsDisplayLevel;
		
		ScheduledEventsSystem _scheduledEventsSystem;
		
		/// <summary>
		/// Created once in Start with its Action set to open the event screen; UpdateEventButton
		/// sets its ScheduledEvent before each spawn or update request.
		/// </summary>
		MtxEventButtonParameters _buttonParameters;
		/// <summary>
		/// Set true when a spawn request is sent and false when a dispose is sent; it decides
		/// whether UpdateEventButton spawns or updates.
		/// </summary>
		bool _buttonVisible;
		
		public int CurrentPricePointId { get; private set; }
		public int MilestonePricePointId { get; private set; }

		Com.Elroria.Millennium.Protobuf.Events.ScheduledEvent _mtxScheduledEvent;

		UpdateHandler _updateHandler;

		void Start()
		{
			_scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();
			_scheduledEventsSystem.SetHelper(this);

			_buttonParameters = ScriptableObject.CreateInstance<MtxEventButtonParameters>();
			_buttonParameters.Action = ShowMtxEventScreen;
			
			this.Listeners()
				.Add<ServerScheduledEventEndEvent>(OnServerScheduledEventEndEvent)
				.Add<ServerScheduledEventsUpdatedEvent>(OnServerScheduledEventsUpdatedEvent)
				.Add<BuildingsUpdatedEvent>(OnBuildingsUpdatedEvent)
				.Add<EventButtonActivationTimestampUpdatedEvent>(OnEventButtonActivationTimestampUpdatedEvent);
		}

		void OnDestroy()
		{
			StopEventsQueryUpdate();
			
			this.Listeners().RemoveAll();
		}

		void OnServerScheduledEventsUpdatedEvent(ServerScheduledEventsUpdatedEvent eventData)
		{
			// Cleared first so that a list without the MTX event hides the button. Only the first
			// match is kept, and the price points keep their old values when that event has no Mtx
			// payload.
			_mtxScheduledEvent = null;
			
			for (int i = 0; i < eventData.Events.Count; i++)
			{
				var scheduledEvent = eventData.Events[i];
				if (scheduledEvent.Id.EventCharacteristicWodId == MtxEventWodId.Id)
				{
					_mtxScheduledEvent = scheduledEvent;
					if (scheduledEvent.Payload != null && scheduledEvent.Payload.Mtx != null)
					{
						MilestonePricePointId = scheduledEvent.Payload.Mtx.MilestonePricePointId;
						CurrentPricePointId = scheduledEvent.Payload.Mtx.CurrentPricePointId;
					}
					break;
				}
			}
			
			UpdateEventButton();
		}
		
		void OnBuildingsUpdatedEvent(BuildingsUpdatedEvent eventData)
		{
			// Building changes only matter while the button is hidden, because mining rig level
			// gates the first display only.
			if (!_buttonVisible)
			{
				UpdateEventButton();
			}
		}
		
		void OnEventButtonActivationTimestampUpdatedEvent(EventButtonActivationTimestampUpdatedEvent eventData)
		{
			// A negative timestamp means no activation. Example: delays 60 and 30 give 90;
			// activation at 1000 and now at 1050 give delta 50, so a query is scheduled for 40
			// later.
			if (eventData.EventButtonActivationTimestamp >= 0)
			{
				double delta = TimestampUtil.CurrentTime - eventData.EventButtonActivationTimestamp;
				if (delta >= GetMtxButtonDelay())
				{
					UpdateEventButton();
				}
				else
				{
					StartEventsQueryUpdate((float)(GetMtxButtonDelay() - delta));
				}
			}
		}
		
		void StartEventsQueryUpdate(float delay)
		{
			// Only one handler exists at a time; later calls are ignored until
			// StopEventsQueryUpdate clears it.
			if (_updateHandler == null)
			{
				_updateHandler = this.CreateUpdateHandler(QueryEvents, delay);
				_updateHandler.StartUpdate(0f);
			}
		}

		void StopEventsQueryUpdate()
		{
			if (_updateHandler != null)
			{
				_updateHandler.StopUpdate();
				_updateHandler = null;
			}
		}

		void QueryEvents()
		{
			_scheduledEventsSystem.QueryEvents();
		}
		
		void OnServerScheduledEventEndEvent(ServerScheduledEventEndEvent eventData)
		{
			// Compares the event instance id, not the characteristic id, so ending a different
			// event leaves the button alone.
			if (_mtxScheduledEvent != null && _mtxScheduledEvent.Id.Id == eventData.UpdateNotice.EndedEvent.Id)
			{
				_mtxScheduledEvent = null;
				UpdateEventButton();
			}
		}

		public void ShowMtxEventScreen()
		{
			_scheduledEventsSystem.Helper.ShowScheduledEventScreen(_mtxScheduledEvent);
		}

		/// <summary>
		/// Uses the cached MTX event when none is passed, and returns 1 when there is no Mtx
		/// payload. The loop stops at the first rule whose PurchasePricePointBought exceeds the
		/// bought milestone price point; of the rules before it, the last one that targets
		/// MtxEventWodId sets the result. Example: thresholds 0, 5 and 10 with 7 bought check only
		/// the first two rules.
		/// </summary>
		public float GetBoosterCoeficient(Com.Elroria.Millennium.Protobuf.Events.ScheduledEvent scheduledEvent = null)
		{
			float coeficient = 1;
			if (scheduledEvent == null)
			{
				scheduledEvent = _mtxScheduledEvent;
			}

			if (scheduledEvent != null && scheduledEvent.Payload != null && scheduledEvent.Payload.Mtx != null)
			{
				var metaData = Systems.Get<ScheduledEventsSystem>().EventsMetadata;
				int pricePointBought = scheduledEvent.Payload.Mtx.MilestonePricePointId;
				for (int i = 0; i < metaData.EventBoosterRules.Length &&
				                pricePointBought >= metaData.EventBoosterRules[i].PurchasePricePointBought; i++)
				{
					if (metaData.EventBoosterRules[i].TargetEventCharacteristicWodId == MtxEventWodId.Id)
					{
						coeficient = metaData.EventBoosterRules[i].BoosterCoeficient;
					}
				}
			}

			return coeficient;
		}

		public bool IsBoosted(Com.Elroria.Millennium.Protobuf.Events.ScheduledEvent scheduledEvent)
		{
			return scheduledEvent != null && scheduledEvent.Payload != null && scheduledEvent.Payload.Mtx != null && scheduledEvent.Payload.Mtx.IsBoosted;
		}

		public bool ShouldShowEventButton()
		{
			var statsMetadata = Systems.Get<MillenniumStatsSystem>().StatsMetadata;
			if (Systems.Get<MillenniumBuildingSystem>().GetMiningRigLevel() < statsMetadata.GetGameConstantValueStat(PremiumSlotsDisplayLevel.Id).Value)
			{
				return false;
			}
			
			// Returns false for a negative timestamp, or until the sum of both configured delays
			// has passed since activation.
			long buttonActivationTimestamp = _scheduledEventsSystem.Helper.GetEventButtonActivationTimestamp();
			double delta = TimestampUtil.CurrentTime - buttonActivationTimestamp;
			return buttonActivationTimestamp >= 0 && (delta >= GetMtxButtonDelay());
		}

		double GetMtxButtonDelay()
		{
			var statsMetadata = Systems.Get<MillenniumStatsSystem>().StatsMetadata;
			
			double mtxButtonDisplayDelay = statsMetadata.GetGameConstantValueStat(MtxButtonDisplayDelayId.Id).Value;
			double mtxBoosterStartedDelay = statsMetadata.GetGameConstantValueStat(MtxBoosterStartDelayId.Id).Value;
			
			return mtxButtonDisplayDelay + mtxBoosterStartedDelay;
		}

		void AddEventButton()
		{
			if (!_buttonVisible)
			{
				_buttonVisible = true;
				EventsManager.SendEvent<SpawnHudFloatingActionWidgetEvent>(new SpawnHudFloatingActionWidgetEvent().Set(_buttonSlot.Guid, _buttonParameters, null));
			}
		}

		void DisposeEventButton()
		{
			_buttonVisible = false;
			EventsManager.SendEvent<DisposeHudFloatingActionWidgetEvent>(new DisposeHudFloatingActionWidgetEvent().Set(_buttonSlot.Guid));
		}

		public void UpdateEventButton()
		{
			// The dispose request is sent even when the button is already hidden.
			if (_mtxScheduledEvent == null)
			{
				DisposeEventButton();
			}
			else
			{
				_buttonParameters.ScheduledEvent = _mtxScheduledEvent;
				if (!_buttonVisible)
				{
					if (ShouldShowEventButton())
					{
						AddEventButton();
					}
				}
				else
				{
					EventsManager.SendEvent<UpdateHudFloatingActionWidgetEvent>(new UpdateHudFloatingActionWidgetEvent().Set(_buttonSlot.Guid, _buttonParameters));
				}
			}
		}
	}
}
