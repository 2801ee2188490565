/*
 * Asset holding the prefabs, colour sets and tuning values used by the march displays, plus
 * animator parameter names whose hashes are cached on first use.
 */
using ElroRia.Millenium.UI.Colors;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class MarchDisplayPrefabs : ScriptableObject
    {
        #region - Inspector Serialized -

        [SerializeField] public GameObject MarchArrowsPrefab;
        [SerializeField] public GameObject MarchDisplayGatheringPrefab;
        [SerializeField] public GameObject MarchMeetingPointPrefab;
        [SerializeField] public GameObject MarchCargoPrefab;
        [SerializeField] public GameObject VehicleExplosionPrefab;
        /// <summary>
        /// Indexed by march type in MarchDisplayManager.AddMarch; each entry's Attack flag picks
        /// the attack or the move vehicle display.
        /// </summary>
        [SerializeField] public MarchVehiclePrefabs MarchVehiclePrefabs;
        [SerializeField] public GameObject PlayerNamePrefab;
        [SerializeField] public GameObject NotTargetablePrefab;

        [SerializeField] public AttributionColors AttributionColorsMarchLine;
        [SerializeField] public AttributionColors AttributionColorsMarchName;
        [SerializeField] public AttributionColors AttributionColorsBaseName;
        [SerializeField] public AttributionColors AttributionColorsMarker;

        #endregion - Inspector Serialized -

        #region - Public Serialized Variable -

        [SerializeField] public float MarchArrowsSpeedMultiplier  = 2;
        [SerializeField] public float MarchArrowsFadeSize         = 10;
        [SerializeField] public float InterceptionAttackAnimationDistance = 1;
        [SerializeField] public float InterceptionDeviationAnimationDistance = 2;

        // Animator related
        [SerializeField] public string AnimatorAttackTriggerName = "attack";
        [SerializeField] public string AnimatorMoveTriggerName = "move";
        [SerializeField] public string AnimatorDamagedBoolName = "damaged";

        #endregion - Public Serialized Variable -

        #region - Private Variable -

        /// <summary>
        /// Zero means not yet hashed; each getter below fills its field from the matching name with
        /// Animator.StringToHash on first read.
        /// </summary>
        private int _animatorMoveTriggerId;
        private int _animatorAttackTriggerId;
        private int _animatorDamagedBoolId;

        #endregion - Private Variable -

        #region - Public Properties -

        public int AnimatorMoveTriggerId
        {
            get
            {
                // Once cached, the id no longer follows later edits to the name, and a name whose
                // hash is 0 is rehashed on every read; the same holds for the other two ids.
                if (_animatorMoveTriggerId == 0)
                {
                    _animatorMoveTriggerId = Animator.StringToHash(AnimatorMoveTriggerName);
                }

                return _animatorMoveTriggerId;
            }
        }

        public int AnimatorAttackTriggerId
        {
            get
            {
                if (_animatorAttackTriggerId == 0)
                {
                    _animatorAttackTriggerId = Animator.StringToHash(AnimatorAttackTriggerName);
                }

                return _animatorAttackTriggerId;
            }
        }

        public int AnimatorDamagedBoolId
        {
            get
            {
                if (_animatorDamagedBoolId == 0)
                {
                    _animatorDamagedBoolId = Animator.StringToHash(AnimatorDamagedBoolName);
                }

                return _animatorDamagedBoolId;
            }
        }

        #endregion - Public Properties -
    }
}
