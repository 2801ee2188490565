/*
 * Shows the info box for whatever was selected on the world map and keeps it in step with live
 * march and region updates. Awake builds a table of tests that GetContent uses to pick which info
 * box widget to spawn. InitializeData then places a selection marker, plays the intro tween and
 * spawns the chosen widget. Each update either leaves the box alone, closes it, or closes it and
 * sends a fresh click for the march or tile. Close, Dispose and OnDestroy each recycle the pooled
 * markers.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Utils;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Millenium.WorldMap.View;
using ElroRia.Millenium.WorldMap.Widgets;
using ElroRia.Millenium.WorldMap.Widgets.Events;
using Promise = ElroRia.Moonshots.Shared.Promise;
using UnityEngine;

namespace PELSALIA.Millennium
{
	public class WorldMapInfoBoxManager : Widget<InfoBoxParameters>
	{
		[SerializeField]
		[SlotConstrain(typeof(InfoBoxWidget))]
		private SlotContent _infoBoxWidget;

		[SerializeField]
		private InfoBoxWidgets _infoBoxWidgets;

		[SerializeField]
		private InfoBoxWidget _ownBaseInfoBoxWidget;

		[SerializeField]
		private InfoBoxWidget _allyBaseInfoBoxWidget;

		[SerializeField]
		private InfoBoxWidget _marchInfoBoxWidget;

		[SerializeField]
		private InfoBoxWidget _stationedMarchInfoBoxWidget;

		[SerializeField]
		private InfoBoxWidget _lockedRegionInfoBoxWidget;

		[SerializeField]
		private InfoBoxWidget _ownMiningCampInfoBoxWidget;

		[SerializeField]
		private InfoBoxWidget _allyMiningCampInfoBoxWidget;

		[SerializeField]
		private InfoBoxWidget _miningCampInfoBoxWidget;

		[SerializeField]
		private GameObject _tileSelectedOverlayPrefab;

		[SerializeField]
		private GameObject _marchSelectedPrefab;

		[SerializeField]
		private GameObject _spaceportSelectedPrefab;

		[SerializeField]
		private InfoBoxPrefabs _infoBoxPrefabs;

		private GameObject _tileSelectedOverlayGameObject;

		private GameObject _spaceportSelectedGameObject;

		private GameObject _marchSelectedGameObject;

		private WorldMapSystem _worldMapSystem;

		private MarchSystem _marchSystem;

		/// <summary>
		/// Maps each selection test to the widget used when that test is the first to pass. It is
		/// read on every lookup, including the models built by MarchClick and WorldMapClick.
		/// </summary>
		private Dictionary<Func<InfoBoxParameters, bool>, InfoBoxWidget> _checks;

		protected override void Awake()
		{
			base.Awake();
			_worldMapSystem = Systems.Get<WorldMapSystem>();
			_marchSystem = Systems.Get<MarchSystem>();
			// GetContent takes the first passing entry in enumeration order, so narrower tests sit
			// ahead of broader ones: own mining camp comes before any mining camp, and stationed
			// march before any march. IsOutlander leads, so any selection outside the player
			// base's region gets the locked-region widget.
			_checks = new Dictionary<Func<InfoBoxParameters, bool>, InfoBoxWidget>
			{
				{ IsOutlander, _lockedRegionInfoBoxWidget },
				{ IsOwnMiningCamp, _ownMiningCampInfoBoxWidget },
				{ IsAllyMiningCamp, _allyMiningCampInfoBoxWidget },
				{ IsMiningCamp, _miningCampInfoBoxWidget },
				{ IsStationedMarch, _stationedMarchInfoBoxWidget },
				{ IsMarch, _marchInfoBoxWidget },
				{ IsOwnBase, _ownBaseInfoBoxWidget },
				{ IsAllyBase, _allyBaseInfoBoxWidget }
			};
		}

		protected override IPromise InitializeData()
		{
			// In the tutorial state nothing is spawned: the promise resolves, waits one frame and
			// then requests closing.
			if (Systems.Get<IGameStateTrackingSystem>().GetCurrentGameState() == GameStateEnum.Tutorial)
			{
				return Promise.Resolved().WaitFrames(1).Then(delegate
				{
					CloseWidget();
				});
			}
			GetComponent<Tweener>().Play(OnIntroComplete);
			SpawnSelectedOverlay();
			// The widget is chosen before the prefab set is stored on the model. InfoBoxSpawnEvent
			// goes out before the spawn starts.
			_infoBoxWidget.Content = GetContent(base.Model);
			base.Model.Set(_infoBoxPrefabs);
			EventsManager.SendEvent(new InfoBoxSpawnEvent().Set(_infoBoxWidget, base.Model));
			return SpawnContentInLayout(_infoBoxWidget, base.Model);
		}

		private Widget GetContent(InfoBoxParameters model)
		{
			// Starts from the per-type default and is replaced by the first passing check.
			// Example: a player-owned march with status MiningStation in the base's region fails
			// IsOutlander and passes IsOwnMiningCamp, giving _ownMiningCampInfoBoxWidget.
			Widget widget = _infoBoxWidgets[model.WorldMapObjectType];
			foreach (KeyValuePair<Func<InfoBoxParameters, bool>, InfoBoxWidget> check in _checks)
			{
				if (check.Key(model))
				{
					widget = check.Value;
					break;
				}
			}
			return widget;
		}

		private bool IsOutlander(InfoBoxParameters model)
		{
			return model.Coordinates.RegionId != _worldMapSystem.PlayerBasePosition.RegionId;
		}

		private bool IsOwnMiningCamp(InfoBoxParameters model)
		{
			return model.March != null && model.March.Status == MarchStatus.MarchStatusMiningStation && _marchSystem.IsOwnMarch(model.March);
		}

		private bool IsAllyMiningCamp(InfoBoxParameters model)
		{
			return model.March != null && model.March.Status == MarchStatus.MarchStatusMiningStation && _marchSystem.MarchHelper.IsMarchAllied(model.March);
		}

		private bool IsMiningCamp(InfoBoxParameters model)
		{
			return model.March != null && model.March.Status == MarchStatus.MarchStatusMiningStation;
		}

		private bool IsStationedMarch(InfoBoxParameters model)
		{
			return model.March != null && model.March.Status == MarchStatus.MarchStatusStationed;
		}

		private bool IsMarch(InfoBoxParameters model)
		{
			return model.March != null;
		}

		private bool IsOwnBase(InfoBoxParameters model)
		{
			return model.WorldMapObject != null && _worldMapSystem.OwnPlayerBasesDictionary.ContainsKey(model.WorldMapObject.Id);
		}

		private bool IsAllyBase(InfoBoxParameters model)
		{
			return model.WorldMapObject != null && model.WorldMapObjectType == WorldMapObjectType.PlayerBase && Systems.Get<WorldMapSystem>().WorldMapHelper.IsAlly(model.WorldMapObject);
		}

		private void OnIntroComplete()
		{
			EventsManager.SendEvent<InfoBoxOpenedEvent>(null);
		}

		private void OnOutroComplete()
		{
			EventsManager.SendEvent<InfoBoxClosedEvent>(null);
			Dispose();
		}

		/// <summary>
		/// Listeners are removed first so the update handlers stop running before the close request
		/// goes out.
		/// </summary>
		private void CloseWidget()
		{
			RemoveListeners();
			EventsManager.SendEvent(new CloseWidget().Set(base.Id));
		}

		/// <summary>
		/// Recycles the markers at once, then runs the tween backward, and disposal waits for
		/// OnOutroComplete.
		/// </summary>
		public override void Close()
		{
			DisposeSelectedOverlay();
			EventsManager.SendEvent<InfoBoxStartedClosingEvent>(null);
			GetComponent<Tweener>().ResumeBackward(OnOutroComplete);
		}

		public override void Dispose()
		{
			DisposeSelectedOverlay();
			base.Dispose();
		}

		protected override void AddListeners()
		{
			this.Listeners().Add<CloseInfoBoxEvent>(delegate
			{
				CloseWidget();
			}).Add<MarchesUpdatedEvent>(OnMarchesUpdatedEvent)
				.Add<RegionSegmentUpdatedEvent>(OnRegionSegmentUpdatedEvent);
		}

		protected override void RemoveListeners()
		{
			this.Listeners().RemoveAll();
		}

		/// <summary>
		/// Places one marker: one following the vehicle of a march with status Created, one at the
		/// nearest spaceport for spaceport selections, or otherwise a tile overlay at the
		/// coordinates. A Created march with no tracked vehicle gets no marker.
		/// </summary>
		private void SpawnSelectedOverlay()
		{
			if (base.Model.March != null && base.Model.March.Status == MarchStatus.MarchStatusCreated)
			{
				IMarchDisplayTracker marchDisplayTracker = _marchSystem.MarchDisplayManager.MarchDisplayTracker;
				MarchDisplayVehicleMove trackable = marchDisplayTracker.GetTrackable<MarchDisplayVehicleMove>(base.Model.March.MarchData.Id);
				if (trackable != null && trackable.VehicleComponent != null)
				{
					// An existing march marker is reused only while it is still active, and an
					// inactive one is replaced with a fresh pool object.
					if (_marchSelectedGameObject == null || !_marchSelectedGameObject.activeSelf)
					{
						_marchSelectedGameObject = _marchSelectedPrefab.GetPoolObject();
					}
					if (_marchSelectedGameObject != null)
					{
						MarchSelectedComponent componentInChildren = _marchSelectedGameObject.GetComponentInChildren<MarchSelectedComponent>();
						componentInChildren.SetPlayerAttribution(_marchSystem.MarchHelper.GetMarchAttribution(base.Model.March));
						componentInChildren.SetFollowTransform(trackable.VehicleComponent.Transform);
					}
				}
			}
			else if (base.Model.WorldMapObjectType == WorldMapObjectType.Spaceport)
			{
				WorldMapCoordinates closestSpaceportCoordinates = _worldMapSystem.GetClosestSpaceportCoordinates(base.Model.Coordinates);
				_spaceportSelectedGameObject = _spaceportSelectedPrefab.GetPoolObject();
				_spaceportSelectedGameObject.transform.position = _worldMapSystem.GetGlobalPositionInt(closestSpaceportCoordinates);
			}
			else
			{
				_tileSelectedOverlayGameObject = _tileSelectedOverlayPrefab.GetPoolObject();
				_tileSelectedOverlayGameObject.transform.position = _worldMapSystem.GetGlobalPositionInt(base.Model.Coordinates);
				ShaderHelper.ApplyShaders(_tileSelectedOverlayGameObject);
			}
		}

		private void DisposeSelectedOverlay()
		{
			DisposeSelectedOverlay(ref _tileSelectedOverlayGameObject);
			DisposeSelectedOverlay(ref _marchSelectedGameObject);
			DisposeSelectedOverlay(ref _spaceportSelectedGameObject);
		}

		/// <summary>
		/// Nulling the field after Recycle makes later calls from Close, Dispose or OnDestroy skip
		/// it instead of recycling the same object again.
		/// </summary>
		private void DisposeSelectedOverlay(ref GameObject selectedOverlay)
		{
			if (selectedOverlay != null)
			{
				selectedOverlay.Recycle();
				selectedOverlay = null;
			}
		}

		protected override void OnDestroy()
		{
			DisposeSelectedOverlay();
			base.OnDestroy();
		}

		/// <summary>
		/// The first check that closes or re-clicks ends the handler. A march now stationed here,
		/// or one with a prior state, may re-click. A march that stopped being stationed here, or
		/// is the shown march, closes the box. The shown march may re-click at its new position.
		/// </summary>
		private void OnMarchesUpdatedEvent(MarchesUpdatedEvent eventData)
		{
			for (int i = 0; i < eventData.UpdatedMarches.Count; i++)
			{
				March march = eventData.UpdatedMarches[i].March;
				// The march's previous state; null counts as having no prior state in the tests
				// below.
				March march2 = eventData.OldMarches[march.MarchData.Id];
				if (_marchSystem.IsMarchStationed(march) && (_marchSystem.GetMarchPosition(march) == base.Model.Coordinates || march2 != null) && MarchClick(march, base.Model.Coordinates))
				{
					return;
				}
				if (march2 != null && _marchSystem.IsMarchStationed(march2) && !_marchSystem.IsMarchStationed(march) && (_marchSystem.GetMarchPosition(march2) == base.Model.Coordinates || (base.Model.March != null && march2.MarchData.Id == base.Model.March.MarchData.Id)))
				{
					CloseWidget();
					return;
				}
				if (base.Model.March != null && march.MarchData.Id == base.Model.March.MarchData.Id && MarchClick(march, _marchSystem.GetMarchPosition(march)))
				{
					return;
				}
			}
			for (int j = 0; j < eventData.RemovedMarches.Count; j++)
			{
				if (base.Model.March != null && base.Model.March.MarchData.Id == eventData.RemovedMarches[j].MarchId)
				{
					CloseWidget();
					break;
				}
			}
		}

		private void OnRegionSegmentUpdatedEvent(RegionSegmentUpdatedEvent eventData)
		{
			if (eventData == null)
			{
				return;
			}
			// For each object added or updated at these coordinates: a removal at the same spot
			// with a different object type closes the box, and with no removal there,
			// WorldMapClick decides whether to re-click.
			for (int i = 0; i < eventData.AddedOrUpdatedObjects.Count; i++)
			{
				WorldMapObject addedOrUpdatedObject = eventData.AddedOrUpdatedObjects[i];
				if ((WorldMapCoordinates)addedOrUpdatedObject.Position != base.Model.Coordinates)
				{
					continue;
				}
				WorldMapObject worldMapObject = eventData.RemovedObjects.Find((WorldMapObject removed) => (WorldMapCoordinates)removed.Position == base.Model.Coordinates);
				if (worldMapObject != null && _worldMapSystem.GetObjectType(worldMapObject) != _worldMapSystem.GetObjectType(addedOrUpdatedObject))
				{
					CloseWidget();
					return;
				}
				if (worldMapObject == null && WorldMapClick(base.Model.Coordinates))
				{
					return;
				}
			}
			// Reached whenever the loop above did not return, so a removal here closes the box
			// even if the same type was added back in the same update.
			for (int j = 0; j < eventData.RemovedObjects.Count; j++)
			{
				WorldMapObject removedObject = eventData.RemovedObjects[j];
				if ((WorldMapCoordinates)removedObject.Position == base.Model.Coordinates)
				{
					CloseWidget();
					break;
				}
			}
		}

		/// <summary>
		/// Builds a model for the march at these coordinates. If that model would pick a different
		/// widget, or the box shows another march, this closes the box, sends MarchClickedEvent and
		/// returns true so the caller stops. Example: the shown march becomes stationed, so the
		/// widget changes from march to stationed march and the march is re-clicked.
		/// </summary>
		private bool MarchClick(March march, WorldMapCoordinates coordinates)
		{
			InfoBoxParameters model = new InfoBoxParameters().Set(march, coordinates);
			if (GetContent(model) != _infoBoxWidget.Content || (base.Model.March != null && base.Model.March.MarchData.Id != march.MarchData.Id))
			{
				CloseWidget();
				EventsManager.SendEvent(new MarchClickedEvent().Set(march.MarchData.Id));
				return true;
			}
			return false;
		}

		private bool WorldMapClick(WorldMapCoordinates coordinates)
		{
			// A stationed march on the tile takes precedence over the tile's object, and only the
			// first match is used.
			List<March> marchesThatMatch = _marchSystem.GetMarchesThatMatch((March march) => _marchSystem.IsMarchStationed(march) && _marchSystem.GetMarchPosition(march) == coordinates);
			if (marchesThatMatch.Count > 0)
			{
				return MarchClick(marchesThatMatch[0], coordinates);
			}
			WorldMapObject objectAt = _worldMapSystem.GetObjectAt(coordinates);
			WorldMapObjectType worldMapObjectType = ((objectAt != null) ? _worldMapSystem.GetObjectType(objectAt) : _worldMapSystem.GetTileTypeAt(coordinates));
			InfoBoxParameters model = new InfoBoxParameters().Set(objectAt, worldMapObjectType, coordinates);
			// Re-clicks when the widget choice would change or a different object now occupies the
			// tile; otherwise returns false and the box stays.
			if (GetContent(model) != _infoBoxWidget.Content || (base.Model.WorldMapObject != null && objectAt != null && base.Model.WorldMapObject.Id != objectAt.Id))
			{
				CloseWidget();
				EventsManager.SendEvent(new WorldMapObjectClickedEvent().Set(objectAt, worldMapObjectType, coordinates));
				return true;
			}
			return false;
		}
	}
}
