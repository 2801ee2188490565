/*
 * Shows a gathering march as one pooled mining-camp object at the march's stationed position. The
 * object is tinted by attribution and tagged with the march id. Init takes the pooled object
 * before the first Update(March), because that update writes into it. Hide and Recycle give it
 * back and clear the references, and Show takes a new one before refreshing. VisibleIn tests only
 * the stationed point, and the display reports itself visible across regions.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Attribution = ElroRia.Millenium.WorldMap.Attribution;

namespace PELSALIA.Millennium
{
    public class MarchDisplayGathering : MarchDisplay
    {
       
        protected GameObject VeinGatheringObject;
        protected MiningCampComponent MiningCampComponent;
        protected Vector3 CurrentPosition;
        protected WorldMapSystem WorldMapSystem;

        protected GameObject MarchDisplayGatheringPrefab;

        public Attribution Attribution { get; protected set; }
        public override bool VisibleCrossRegion { get { return true; } }

        /// <summary>
        /// The base constructor sets MarchDisplayPrefabs before Init reads the gathering prefab
        /// from it.
        /// </summary>
        public MarchDisplayGathering(March march, Attribution attribution, MarchDisplayPrefabs marchDisplayPrefabs) : base(march, marchDisplayPrefabs){
            Init(march, attribution);
        }
        public void Init(March march, Attribution attribution)
        {
            Attribution = attribution;
            MarchDisplayGatheringPrefab = MarchDisplayPrefabs.MarchDisplayGatheringPrefab;
            WorldMapSystem = Systems.Get<WorldMapSystem>();
            AddMarchVeinGathering();
            Update(march);
        }

        public override void Update(March march)
        {
            base.Update(march);
            // StationedData and DurationData are both read here without a null check, so a march
            // shown this way has to carry both.
            CurrentPosition = WorldMapSystem.GetGlobalPosition(march.StationedData.CurrentPosition);
            SecondsDuration = march.DurationData.SecondsDuration;
            // The position is still tracked while hidden, so VisibleIn keeps working and Show can
            // place the new object at once.
            if (!Hidden)
            {
                UpdateMarchGatheringVein(CurrentPosition, Attribution);
            }
        }

        #region GATHERING_VEIN

        /// <summary>
        /// The march id is written again on every update, so clicks on the camp always report the
        /// current march.
        /// </summary>
        private void UpdateMarchGatheringVein(Vector3 currentPosition, Attribution attribution)
        {
            VeinGatheringObject.transform.position = currentPosition;
            MiningCampComponent.SetVeinAttribution(attribution);
            MiningCampComponent.SetMarchId(March.MarchData.Id);
        }

        private void AddMarchVeinGathering()
        {
            VeinGatheringObject = MarchDisplayGatheringPrefab.GetPoolObject();
            MiningCampComponent = VeinGatheringObject.GetComponent<MiningCampComponent>();
        }

        #endregion

        public override void Show()
        {
            if (Hidden)
            {
                Hidden = false;
                AddMarchVeinGathering();
                Update(March);
            }
        }

        public override void Hide()
        {
            Hidden = true;
            RecycleComponents();
        }

        public override void Recycle()
        {
            RecycleComponents();
            base.Recycle();
        }

        /// <summary>
        /// Does nothing once the object has been released. This lets Hide and then Recycle both
        /// call it.
        /// </summary>
        public void RecycleComponents()
        {
            if (VeinGatheringObject != null)
            {
                VeinGatheringObject.Recycle();
                MiningCampComponent = null;
                VeinGatheringObject = null;
            }
        }

        public override bool VisibleIn(Rect rect)
        {
            // Only the single camp point is tested, not a route.
            return rect.Contains(MarchDisplayHelper.ToVector2(CurrentPosition));
        }
    }
}
