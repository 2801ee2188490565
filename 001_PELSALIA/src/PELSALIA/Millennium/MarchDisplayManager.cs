/*
 * Keeps the on-map visuals of marches in step with the march system. It builds display objects for
 * each march according to its status and advances them every frame. It removes them when they
 * expire or when the march is reported removed, and shows or hides them as the visible map region
 * changes. A dictionary keyed by march id holds the last known march, while a flat list holds
 * every display, so one march can own several displays sharing its Id. Events drive adds, updates,
 * removals, pausing and clearing, and a per-frame UpdatesManager callback drives the animation.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class MarchDisplayManager : MonoBehaviour, IMarchDisplayManager
    {
        #region - Inspector Serialized -

        [SerializeField] private MarchDisplayPrefabs _marchDisplayPrefabs;

        #endregion - Inspector Serialized -

        #region - Public Properties -

        public MarchDisplayPrefabs MarchDisplayPrefabs => _marchDisplayPrefabs;
        public IMarchDisplayTracker MarchDisplayTracker => _marchDisplayTracker;

        #endregion - Public Properties -

        #region - Private Properties -

        private MarchSystem _marchSystem;
        private ElroRia.Millenium.WorldMap.WorldMapSystem _worldMapSystem;

        [SerializeField] private MarchDisplayTracker _marchDisplayTracker;
        /// <summary>
        /// Last known march per id; AddMarch writes it and RemoveMarchDisplay deletes it.
        /// </summary>
        private Dictionary<long, March> _marchDictionary = new Dictionary<long, March>();
        /// <summary>
        /// Every live display; a march going to its destination contributes a vehicle, arrows and
        /// possibly a meeting point, all with the same Id.
        /// </summary>
        private List<MarchDisplay> _marchDisplays = new List<MarchDisplay>();

        /// <summary>
        /// Set by PauseMarchesUpdateEvent; while true the per-frame pass neither advances nor
        /// expires displays, and Clear resets it to false.
        /// </summary>
        private bool _pauseMarches;
        
        // --- Visible
        private Rect _visibleRect;

        #endregion - Private Properties -

        #region - Mono Life Cycle Methods -

        private void Awake()
        {
            _marchSystem = Systems.Get<MarchSystem>();
            // The manager registers itself with the march system first; the GetMarches pass at the
            // end then builds displays for marches that already exist.
            _marchSystem.SetDisplayManager(this);

            _worldMapSystem = Systems.Get<ElroRia.Millenium.WorldMap.WorldMapSystem>();

            this.Listeners()
                .Add<MarchesUpdatedEvent>(OnMarchesUpdatedEvent)
                .Add<WorldMapVisibleRegionUpdatedEvent>(OnWorldMapVisibleRegionUpdatedEvent)
                .Add<ConnectionLostEvent>(_ => Clear())
                .Add<PauseMarchesUpdateEvent>(OnPauseMarchesUpdateEvent);

            UpdatesManager.AddUpdate(UpdateMarches, this);

            UpdateMarches(_marchSystem.GetMarches());
        }

        private void OnDestroy()
        {
            this.Listeners().RemoveAll();

            UpdatesManager.RemoveUpdate(UpdateMarches);

            Clear();
        }

        #endregion - Mono Life Cycle Methods -

        #region - Public Methods -

        /// <summary>
        /// Removes every display without a removal reason, forgets all marches, clears the
        /// tracker's trackables and unpauses; it is also run on connection loss and on destruction.
        /// </summary>
        public void Clear()
        {
            for (var i = 0; i < _marchDisplays.Count; i++)
            {
                _marchDisplays[i].Remove();
            }

            _marchDictionary.Clear();
            _marchDisplays.Clear();

            // Dispose trackable display instances
            _marchDisplayTracker.Clear();
            
            _pauseMarches = false;
        }

        #endregion - Public Methods -



        #region - Private Methods -

        /// <summary>
        /// Displays whose EndTime is already past are hidden and removed, and the rest are
        /// advanced; i only moves forward in the else branch because a removal shifts the next
        /// display into slot i.
        /// </summary>
        private void UpdateMarches()
        {
            if (!_pauseMarches)
            {
                var currentTime = TimestampUtil.CurrentTime;
                for (var i = 0; i < _marchDisplays.Count;)
                {
                    if (currentTime > _marchDisplays[i].EndTime)
                    {
                        _marchDisplays[i].Hide();
                        RemoveMarchDisplay(_marchDisplays[i]);
                    }
                    else
                    {
                        _marchDisplays[i].Update();
                        ++i;
                    }
                }
            }
        }

        private void UpdateMarches(List<March> marches)
        {
            for (var i = 0; i < marches.Count; i++)
            {
                UpdateMarch(marches[i]);
            }
        }

        private void UpdateMarches(List<UpdatedMarch> marches)
        {
            for (var i = 0; i < marches.Count; i++)
            {
                UpdateMarch(marches[i].March, marches[i].Reason);
            }
        }

        /// <summary>
        /// A known march with the same status has its displays updated in place. A status change
        /// removes every display for the id and rebuilds through AddMarch, since each status uses a
        /// different set of displays. An unknown id is added.
        /// </summary>
        private void UpdateMarch(March march, MarchUpdateReason reason = default(MarchUpdateReason))
        {
            var updatedMarch = march;
            _marchDictionary.TryGetValue(updatedMarch.MarchData.Id, out var oldMarch);

            if (oldMarch != null)
            {
                // It shouldn't happen
                if (oldMarch.Status != updatedMarch.Status)
                {
                    // Remove Display, set again and return
                    RemoveDisplays(oldMarch.MarchData.Id);
                    AddMarch(updatedMarch);

                    return;
                }

                UpdateDisplays(updatedMarch);
            }
            else
            {
                AddMarch(updatedMarch);
            }
        }

        /// <summary>
        /// Passes the new march data to every display with a matching Id, not only the first one.
        /// </summary>
        private void UpdateDisplays(March march)
        {
            for (var i = 0; i < _marchDisplays.Count; i++)
            {
                var display = _marchDisplays[i];
                if (display.Id == march.MarchData.Id)
                {
                    display.Update(march);
                }
            }
        }

        /// <summary>
        /// Removes all displays for the id; i only advances past displays that do not match, since
        /// each removal shifts the list.
        /// </summary>
        private void RemoveDisplays(long marchId, MarchRemovalReason reason = default(MarchRemovalReason))
        {
            for (var i = 0; i < _marchDisplays.Count;)
            {
                var display = _marchDisplays[i];
                if (display.Id == marchId)
                {
                    RemoveMarchDisplay(display, reason);
                }
                else
                {
                    ++i;
                }
            }
        }





        #region - Event Handlers Methods -

        private void OnMarchesUpdatedEvent(MarchesUpdatedEvent eventData)
        {
            // Updates run before removals, so a march listed in both ends with its displays
            // removed.
            UpdateMarches(eventData.UpdatedMarches);

            for (var i = 0; i < eventData.RemovedMarches.Count; i++)
            {
                RemoveDisplays(eventData.RemovedMarches[i].MarchId, eventData.RemovedMarches[i].Reason);
            }
        }

        private bool ShouldShowMeetingPoint(March march)
        {
            // KingMarch always shows a meeting point, PrelateAssault shows one only when
            // TargetMarchId is non-zero, and other types never do.
            return march.MarchData.Type == MarchType.KingMarch || (march.MarchData.Type == MarchType.PrelateAssault && march.TargetMarchId != 0);
        }

        #endregion - Event Handlers Methods -



        /// <summary>
        /// The march is recorded even when its status creates no display, as for ReturningToOrigin
        /// or ArrivedInArea, so later updates for it take the update path instead of AddMarch.
        /// </summary>
        private void AddMarch(March march)
        {
            _marchDictionary[march.MarchData.Id] = march;
            var attribution = _marchSystem.MarchHelper.GetMarchAttribution(march);

            switch (march.Status)
            {
                case MarchStatus.GoingToDestination:
                    var vehiclePrefabs = _marchDisplayPrefabs.MarchVehiclePrefabs[march.MarchData.Type];
                    // The vehicle prefab entry for the march type picks the display class: Attack
                    // true gives MarchDisplayVehicleAttack, otherwise MarchDisplayVehicleMove.
                    var attack = vehiclePrefabs.Attack;
                    AddMarchDisplay(attack ? new MarchDisplayVehicleAttack(march, attribution, _marchDisplayPrefabs, _marchDisplayTracker) : new MarchDisplayVehicleMove(march, attribution, _marchDisplayPrefabs, _marchDisplayTracker));
                    AddMarchDisplay(new MarchDisplayArrows(march, attribution, _marchDisplayPrefabs, true));

                    if (ShouldShowMeetingPoint(march))
                    {
                        AddMarchDisplay(new MarchDisplayMeetingPoint(march, _marchDisplayPrefabs));
                    }

                    break;

                case MarchStatus.Gathering:
                    AddMarchDisplay(new MarchDisplayGathering(march, attribution, _marchDisplayPrefabs));
                    break;

                case MarchStatus.ReturningToOrigin:
                    break;

                case MarchStatus.ArrivedInArea:
                    break;
            }
        }

        private void AddMarchDisplay(MarchDisplay marchDisplay)
        {
            _marchDisplays.Add(marchDisplay);
            // A new display outside the last visible region is hidden at once instead of waiting
            // for the next region event.
            if (!IsVisible(marchDisplay, _visibleRect))
            {
                marchDisplay.Hide();
            }
        }

        private void RemoveMarchDisplay(MarchDisplay marchDisplay, MarchRemovalReason reason = default(MarchRemovalReason))
        {
            // Removing any one display deletes the march's dictionary entry, even when other
            // displays with the same Id remain, so a later update for that id goes through
            // AddMarch.
            _marchDictionary.Remove(marchDisplay.Id);
            _marchDisplays.Remove(marchDisplay);
            marchDisplay.Remove(reason);
        }





        #region - Camera Visible CalculatorRegion Methods -

        private void OnWorldMapVisibleRegionUpdatedEvent(WorldMapVisibleRegionUpdatedEvent eventData)
        {
            UpdateVisibleRegion(eventData.VisibleRegionGlobal);
        }

        #endregion - Camera Visible CalculatorRegion Methods -





        #region - Pauses Methods -

        private void OnPauseMarchesUpdateEvent(PauseMarchesUpdateEvent eventData)
        {
            _pauseMarches = eventData.Pause;
        }

        #endregion - Pauses Methods -





        #region - Visible Methods -

        private void UpdateVisibleRegion(Rect rect)
        {
            // The rect is stored first so that displays added later and IsVisible(long) use the
            // same region.
            _visibleRect = rect;
            for (var i = 0; i < _marchDisplays.Count; i++)
            {
                var marchDisplay = _marchDisplays[i];
                if (IsVisible(marchDisplay, rect))
                {
                    marchDisplay.Show();
                }
                else
                {
                    marchDisplay.Hide();
                }
            }
        }

        // Managers Methods ---

        public bool IsVisible(long marchId)
        {
            // Returns false for an unknown id; otherwise the result is true as soon as any display
            // with that Id is visible, which also stops the loop.
            var result = false;
            if (_marchDictionary.ContainsKey(marchId))
            {
                for (var i = 0; i < _marchDisplays.Count && !result; i++)
                {
                    var march = _marchDisplays[i];
                    if (march.Id == marchId)
                    {
                        result = IsVisible(march, _visibleRect);
                    }
                }
            }

            return result;
        }

        private bool IsVisible(MarchDisplay marchDisplay, Rect rect)
        {
            // A display passes only if VisibleIn(rect) holds and it is VisibleCrossRegion or its
            // march is in, or heading to, the player's base region. For example, with the base in
            // region 5, a march in region 3 heading to 5 passes, but one moving from 3 to 4 passes
            // only if cross-region.
            var baseRegion = _worldMapSystem.PlayerBasePosition.RegionId;
            var world = _marchSystem.GetMarchPosition(marchDisplay.Id).RegionId;
            var arrivalWorld = _marchSystem.GetTargetPosition(marchDisplay.March).RegionId;

            var isDestinationIrrelevant = marchDisplay.VisibleCrossRegion || world == baseRegion || arrivalWorld == baseRegion;
            return marchDisplay.VisibleIn(rect) && isDestinationIrrelevant;
        }

        #endregion - Visible Methods -

        #endregion - Private Methods -
    }
}
