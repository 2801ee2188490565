/*
 * Shows a march as a pooled vehicle object that moves along a list of timed path pieces. Init
 * registers the display with the tracker, creates the vehicle and any cargo, then calls
 * Update(March). That call reloads the march segments, rebuilds Path through the virtual GetPath
 * and finds the current piece. The per-frame Update samples that piece at the current time,
 * smooths the position and angle toward the sample and writes them to the vehicle component.
 * Unless the animator is overridden, it also switches back to the move trigger. Hide and Recycle
 * return the vehicle and cargo to their pools; Remove may add an explosion, which TrackableDispose
 * recycles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Worldmap;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// TrackableId returns the march Id, so other displays can fetch this one from the tracker by
    /// that id.
    /// </summary>
    public class MarchDisplayVehicleMove : MarchDisplay, IMarchDisplayTrackable
    {
        // Maximum amount of distance from current position, for which lerping works
        protected const float LERP_FILTER = 1f;
    
        // Amount of lerping every frame
        protected const float LERP_FACTOR_POSITION = 0.15f;
        /// <summary>
        /// Each new frame, the smoothed position moves 15% and the angle 10% of the way toward the
        /// sample; a gap larger than LERP_FILTER snaps instead. Example: 0.8 units behind becomes
        /// 0.68 after one frame.
        /// </summary>
        protected const float LERP_FACTOR_ANGLE = 0.10f;

        /// <summary>
        /// Global positions of the march origin and of the last movement segment's target,
        /// refreshed in Update(March).
        /// </summary>
        public Vector3 Origin { get; protected set; }
        public Vector3 Target { get; protected set; }
        public Attribution Attribution { get; protected set; }

        private IMarchVehicleMilitaryComponent _vehicleMilitaryComponent;
        protected MarchCargoComponent CargoComponent;
        protected GameObject Vehicle;
        protected GameObject Explosion;
        protected int AnimatorTriggerId;

        public IMarchVehicleComponent VehicleComponent { get; protected set; }

        public IMarchVehicleMilitaryComponent VehicleMilitaryComponent 
        { 
            get
            {
                // Caches the cast once it succeeds; a null result is tried again on the next call,
                // and RecycleComponents clears the cache.
                return _vehicleMilitaryComponent ?? (_vehicleMilitaryComponent = VehicleComponent as IMarchVehicleMilitaryComponent);
            }
        }

        /// <summary>
        /// Raw sample of the current path piece, overwritten by every GetCurrentDisplay call.
        /// </summary>
        protected MarchPathVehicleState VehicleState;
        protected Vector3 VehiclePosition;
        protected float VehicleAngle;

        /// <summary>
        /// Smoothed values that are written to the vehicle component.
        /// </summary>
        protected Vector3 LerpedPosition;
        protected float LerpedAngle;
        
        protected MarchPathVehicleState PreviousState;
        /// <summary>
        /// Index into Path of the piece covering the current time; it only moves forward until the
        /// path is rebuilt.
        /// </summary>
        protected int CurrentSegment;
        /// <summary>
        /// Frame of the last smoothing step, so that several calls in one frame smooth at most
        /// once.
        /// </summary>
        protected int PreviousFrame;

        public bool Damaged { get; protected set; }
        /// <summary>
        /// Set by an attacking display so this vehicle's own Update stops switching to the move
        /// trigger during the attack.
        /// </summary>
        public bool AnimatorOverride { get; set; }

        protected bool Returning;
        protected List<IMarchPath> Path;
        protected List<MarchSegment> MarchSegments;

        protected IMarchDisplayTracker MarchDisplayTracker;

        protected WorldMapSystem WorldMapSystem;
        protected MarchSystem MarchSystem;

        public MarchDisplayVehicleMove(March march, MarchDisplayPrefabs marchDisplayPrefabs) : base(march, marchDisplayPrefabs) { }

        public MarchDisplayVehicleMove(March march, Attribution attribution, MarchDisplayPrefabs marchDisplayPrefabs, IMarchDisplayTracker marchDisplayTracker) : base(march, marchDisplayPrefabs)
        {
            Init(march, attribution, marchDisplayTracker);
        }

        /// <summary>
        /// MarchSystem and the tracker must be set before AddMarchVehicle and Update(march), which
        /// use them; Update(march) runs last because it needs the vehicle component.
        /// </summary>
        public void Init(March march, Attribution attribution, IMarchDisplayTracker marchDisplayTracker)
        {
            Attribution = attribution;

            WorldMapSystem = Systems.Get<WorldMapSystem>();
            MarchSystem = Systems.Get<MarchSystem>();

            MarchDisplayTracker = marchDisplayTracker;
            if (marchDisplayTracker != null)
            {
                marchDisplayTracker.Track(this);
            }

            AddMarchVehicle(march.MarchData.Type, march.MarchData.Id);

            UpdateMarchVehicle(Systems.Get<WorldMapSystem>().WorldMapHelper.GetPlayerName(march.MarchData.PlayerId, true), attribution);
            // Besides applying the stored Damaged flag, this sets the first animator trigger,
            // which defaults to move.
            UpdateMarchVehicleDamaged(Damaged);

            if (March.CargoData != null)
            {
                AddMarchCargo();
            }

            Update(march);
        }

        public override void Update(March march)
        {
            base.Update(march);
            MarchModel marchModel = MarchSystem.GetMarchModel(Id);
            // Without a model or movement data, the previous path and endpoints are kept.
            if (marchModel == null || march.MovementData == null)
            {
                return;
            }
            MarchSegments = marchModel.Segments;
            WorldMapFloatSegment lastSegment = march.MovementData.Segment.Last();
            Origin = WorldMapSystem.GetGlobalPosition(march.MovementData.OriginPosition);
            Target = WorldMapSystem.GetGlobalPosition(lastSegment.RegionId, lastSegment.Target.X, lastSegment.Target.Y);

            Returning = MarchSystem.IsMarchReturning(march);

            // Subclass GetPath reads Origin, Target, Returning and MarchSegments, so those are set
            // first.
            Path = GetPath(marchModel.Segments);
            // The scan starts from the first piece because the new Path can differ from the old
            // one.
            CurrentSegment = GetCurrentSegment();

            if (march.CargoData != null && MarchDisplayTracker != null)
            {
                // A cargo already tracked under this cargo id is detached from its vehicle and
                // kept from disposal, so AddMarchCargo can attach it again later.
                MarchCargoComponent marchCargoComponent = MarchDisplayTracker.GetTrackable<MarchCargoComponent>(march.CargoData.CargoId);
                if (marchCargoComponent != null)
                {
                    marchCargoComponent.TrackableShouldDispose = false;
                    marchCargoComponent.SetVehicle(null, null);
                }
            }

            GetCurrentDisplay();

            if (!Hidden)
            {
                if (MarchSystem.MarchHelper != null)
                {
                    UpdateMarchVehicle(WorldMapSystem.WorldMapHelper.GetPlayerName(march.MarchData.PlayerId, true), MarchSystem.MarchHelper.GetMarchAttribution(march));
                }
                UpdateMarchVehicle(LerpedPosition, LerpedAngle);
                VehicleComponent.Targetable = MarchSystem.IsMarchTargetable(March);
                if(CargoComponent != null && March.CargoData != null)
                {
                    UpdateMarchCargo(VehicleComponent.AttachPoint, VehicleComponent.ClickComponent, March.CargoData.CargoId, LerpedAngle); 
                }
            }
        }

        /// <summary>
        /// Does nothing while hidden. PreviousState keeps the last frame's state before
        /// GetCurrentDisplay overwrites VehicleState.
        /// </summary>
        public override void Update()
        {
            if (this != null && !Hidden)
            {
                PreviousState = VehicleState;
                GetCurrentDisplay();
                UpdateMarchVehicle(LerpedPosition, LerpedAngle);

                if (CargoComponent != null)
                {
                    UpdateMarchCargo();
                }

                if(!AnimatorOverride)
                {
                    // Change to move mode, except when attacking
                    if (VehicleState != MarchPathVehicleState.Attacking && MarchDisplayPrefabs != null && UpdateMarchVehicleAnimator(MarchDisplayPrefabs.AnimatorMoveTriggerId))
                    {
                        // UpdateMarchVehicleAnimator returns true only when the trigger actually
                        // changes, so the aim resets once on the switch, not every frame.
                        if(VehicleMilitaryComponent != null)
                        {
                            VehicleMilitaryComponent.AimReset();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Default path: one straight moving piece per march segment.
        /// </summary>
        protected virtual List<IMarchPath> GetPath(List<MarchSegment> marchSegments)
        {
            List<IMarchPath> path = new List<IMarchPath>();
            for (int i = 0; i < marchSegments.Count; i++)
            {
                MarchPathSegment segment = new MarchPathSegment(marchSegments[i], MarchPathVehicleState.Moving);
                path.Add(segment);
            }
            return path;
        }

        // Get time and index of region, as state may have changed
        protected int GetCurrentSegment(int index = 0)
        {
            // Advances while the piece has ended by the current time and stops at the last piece,
            // so the result stays a valid index. A null Path, or an index past its end, returns
            // the index unchanged. Example: pieces ending at 10, 20 and 30 at time 25, starting
            // from 0, give 2.
            if (Path != null && Path.Count > index)
            {
                for (double time = TimestampUtil.CurrentTime; Path[index].EndTime <= time && index < Path.Count - 1; index++) {}
            }
            return index;
        }

        protected void GetCurrentDisplay()
        {
            if (Path == null)
            {
                return;
            }
            // Resumes the search from the last index instead of from zero.
            CurrentSegment = GetCurrentSegment(CurrentSegment);
            Path[CurrentSegment].GetDisplayAt(TimestampUtil.CurrentTime, out VehiclePosition, out VehicleAngle, out VehicleState);

            // A jump larger than LERP_FILTER snaps straight to the sample instead of sliding
            // toward it.
            if (Vector3.Distance(LerpedPosition, VehiclePosition) > LERP_FILTER)
            {
                SetLerpedToCurrent();
            }
            else if (Time.frameCount > PreviousFrame)
            {
                PreviousFrame = Time.frameCount;
                LerpedPosition = Vector3.Lerp(LerpedPosition, VehiclePosition, LERP_FACTOR_POSITION);
                LerpedAngle = Mathf.LerpAngle(LerpedAngle, VehicleAngle, LERP_FACTOR_ANGLE);
            }
        }

        // When lerped position is out of filter distance, set it as close as possible
        protected void SetLerpedToCurrent()
        {
            LerpedPosition = VehiclePosition;
            LerpedAngle = VehicleAngle;
        }

        protected void AddMarchVehicle(MarchType marchType, long id)
        {
            // Takes the vehicle from the object pool; with a null prefab, Vehicle and
            // VehicleComponent keep their current values.
            GameObject vehiclePrefab = MarchDisplayPrefabs.MarchVehiclePrefabs[marchType].VehiclePrefab;
            if (vehiclePrefab != null)
            {
                Vehicle = vehiclePrefab.GetPoolObject();
                VehicleComponent = Vehicle.GetComponentInChildren<IMarchVehicleComponent>();
                VehicleComponent.MarchId = id;
                VehicleComponent.Targetable = MarchSystem.IsMarchTargetable(March);
                VehicleComponent.MarchDisplayPrefabs = MarchDisplayPrefabs;
            }
        }

        protected void UpdateMarchVehicle(string text, Attribution attribution)
        {
            VehicleComponent.PlayerName = text;
            VehicleComponent.Attribution = attribution;
        }

        protected void UpdateMarchVehicle(Vector3 position, float angle)
        {
            VehicleComponent.Position = position;
            VehicleComponent.Angle = angle;
        }

        /// <summary>
        /// Sets the damaged bool, then fires the current trigger, using the move trigger when none
        /// is set yet. Damaged is stored even without a vehicle, so Show can apply it later.
        /// </summary>
        public void UpdateMarchVehicleDamaged(bool damaged)
        {
            if (VehicleComponent != null)
            {
                VehicleComponent.SetAnimatorBool(MarchDisplayPrefabs.AnimatorDamagedBoolId, damaged);

                // If component still hasn't updated animator, set to move trigger
                if(AnimatorTriggerId == 0) {
                    AnimatorTriggerId = MarchDisplayPrefabs.AnimatorMoveTriggerId;
                }
                VehicleComponent.SetTrigger(AnimatorTriggerId);
            }
            Damaged = damaged;
        }

        public bool UpdateMarchVehicleAnimator(int animatorTriggerId)
        {
            // Returns false and does nothing when this trigger is already active or no vehicle
            // exists; otherwise it swaps the old trigger for the new one.
            if (AnimatorTriggerId != animatorTriggerId && VehicleComponent != null)
            {
                VehicleComponent.ResetTrigger(AnimatorTriggerId);
                VehicleComponent.SetTrigger(animatorTriggerId);
                AnimatorTriggerId = animatorTriggerId;
                return true;
            }
            return false;
        }

        protected void AddMarchCargo()
        {
            // Reads March.CargoData, so callers check that it is non-null first. A cargo already
            // tracked under the cargo id is reattached to this vehicle; otherwise a new one comes
            // from the pool, is registered and is placed at the attach point straight away.
            MarchCargoComponent trackable = MarchDisplayTracker != null ? MarchDisplayTracker.GetTrackable<MarchCargoComponent>(March.CargoData.CargoId) : null;
            if (trackable != null)
            {
                trackable.TrackableShouldDispose = false;
                trackable.SetVehicle(VehicleComponent.AttachPoint, VehicleComponent.ClickComponent);
                trackable.gameObject.SetActive(true);
                CargoComponent = trackable;
            }
            else
            {
                CargoComponent = MarchDisplayPrefabs.MarchCargoPrefab.GetPoolObject().GetComponent<MarchCargoComponent>();
                CargoComponent.Init(VehicleComponent.AttachPoint, VehicleComponent.ClickComponent, March.CargoData.CargoId);
                if (MarchDisplayTracker != null)
                {
                    MarchDisplayTracker.Track(CargoComponent);
                }

                OrientMarchCargo(VehicleComponent.AttachPoint, VehicleComponent.Angle);
            }
        }

        protected void UpdateMarchCargo(Transform attachPoint, MarchClickComponent vehicleClickComponent, long cargoId, float angle)
        {
            CargoComponent.Init(attachPoint, vehicleClickComponent, cargoId);
            OrientMarchCargo(attachPoint, angle);
        }

        protected void UpdateMarchCargo()
        {
            CargoComponent.UpdateCargo();
        }

        protected void OrientMarchCargo(Transform attachPoint, float angle)
        {
            CargoComponent.SetPosition(attachPoint.position);
            CargoComponent.SetAngle(angle);
        }

        protected void AddExplosion()
        {
            // Adds at most one explosion until TrackableDispose recycles it. It falls back to the
            // shared explosion prefab when the march type has none, and takes the vehicle's
            // position and heading only while the vehicle exists.
            if (Explosion == null)
            {
                GameObject prefab = MarchDisplayPrefabs.MarchVehiclePrefabs[March.MarchData.Type].Explosion;
                if (prefab == null)
                {
                    prefab = MarchDisplayPrefabs.VehicleExplosionPrefab;
                }
    
                Explosion = prefab.GetPoolObject();
                if (Explosion != null && VehicleComponent != null)
                {
                    Explosion.transform.eulerAngles = new Vector3(0, VehicleComponent.Angle, 0);
                    Explosion.transform.position = VehicleComponent.Position;
                }
            }
        }

        public void TrackableDispose()
        {
            if (Explosion != null)
            {
                Explosion.Recycle();
                Explosion = null;
            }
        }

        /// <summary>
        /// Stored for the tracker and not read in this class.
        /// </summary>
        public bool TrackableShouldDispose
        {
            get;
            set;
        }

        public double TrackableDisposeTime
        {
            get;
            set;
        }

        public long TrackableId
        {
            get { return Id; }
        }

        public override void Show()
        {
            // Rebuilds only when hidden; clearing AnimatorTriggerId makes
            // UpdateMarchVehicleDamaged start the new vehicle on the move trigger.
            if (Hidden)
            {
                Hidden = false;   
                AnimatorTriggerId = 0;
                AddMarchVehicle(March.MarchData.Type, March.MarchData.Id);

                UpdateMarchVehicle(Systems.Get<WorldMapSystem>().WorldMapHelper.GetPlayerName(March.MarchData.PlayerId, true), Attribution);
                UpdateMarchVehicleDamaged(Damaged);

                if (March.CargoData != null)
                {
                    AddMarchCargo();
                }
                Update(March);
            }
        }

        public override void Hide()
        {
            Hidden = true;
            RecycleComponents();
        }

        /// <summary>
        /// On defeat, cargo still attached to this vehicle is disposed through the tracker and
        /// detached, while cargo attached elsewhere is only dropped from this display. Clearing the
        /// reference keeps RecycleComponents from later pooling that cargo.
        /// </summary>
        public override void Remove(MarchRemovalReason reason = 0)
        {
            // If MarchCargoComponent is attached to this marchVehicle remove it
            if(reason == MarchRemovalReason.Defeated && CargoComponent != null && MarchDisplayTracker != null)
            {
                if(CargoComponent.GetAttachPoint() == VehicleComponent.AttachPoint)
                {
                    MarchDisplayTracker.Dispose(CargoComponent);
                    CargoComponent.SetVehicle(null, null);
                }
                CargoComponent = null;
            }

            // Add explosion if the vehicle was defeated or destroyed
            if (reason == MarchRemovalReason.Defeated || reason == MarchRemovalReason.Destroyed || reason == MarchRemovalReason.Killed)
            {
                AddExplosion();
            }
            base.Remove(reason);
        }

        /// <summary>
        /// Components go back first, then this display leaves the tracker, then the base recycle
        /// runs.
        /// </summary>
        public override void Recycle()
        {
            RecycleComponents();
            if(MarchDisplayTracker != null) {
                MarchDisplayTracker.Dispose(this);
            }
            base.Recycle();
        }

        // Recycle march components
        private void RecycleComponents()
        {
            // VehicleComponent is still used after Vehicle.Recycle to clear both triggers and the
            // damaged bool, so the pooled object starts clean when reused.
            if(VehicleMilitaryComponent != null)
            {
                VehicleMilitaryComponent.AimReset();
                _vehicleMilitaryComponent = null;
            }

            AnimatorTriggerId = 0;

            if (Vehicle != null)
            {
                Vehicle.Recycle();
                Vehicle = null;
                VehicleComponent.ResetTrigger(MarchDisplayPrefabs.AnimatorAttackTriggerId);
                VehicleComponent.ResetTrigger(MarchDisplayPrefabs.AnimatorMoveTriggerId);
               
                VehicleComponent.SetAnimatorBool(MarchDisplayPrefabs.AnimatorDamagedBoolId, false);
                VehicleComponent = null;     
            }
            // Cargo is removed from the tracker before its object goes back to the pool.
            if (CargoComponent != null)
            {
                if (MarchDisplayTracker != null)
                {
                    MarchDisplayTracker.Remove(CargoComponent);
                }
                CargoComponent.gameObject.Recycle();
                CargoComponent = null;
            }
        }

        public override bool VisibleIn(Rect rect)
        {
            // Tests the raw sampled position, not the smoothed one, after converting it with
            // ToVector2.
            return rect.Contains(VehiclePosition.ToVector2());
        }
    }
}
