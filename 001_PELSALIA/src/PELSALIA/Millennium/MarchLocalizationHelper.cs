/*
 * Chooses localization keys for march text shown on the world map: a description of what the march
 * is doing, whose it is, what it targets and its progress label. Descriptions come from
 * inspector-configured rules matched on march type and status, with per-status keys as the
 * fallback. Ownership and target come from the march and world map systems cached in Start. Start
 * also registers this component with the march system, so the methods should not be used before it
 * runs.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class MarchLocalizationHelper : MonoBehaviour
    {
        #region Inspector

        [SerializeField]
        private LocalizationKey _anyReturning;

        [SerializeField]
        private LocalizationKey _taskGathering;

        [SerializeField]
        private LocalizationKey _taskOccupying;

        [SerializeField]
        private LocalizationKey _taskReinforcing;

        [SerializeField]
        private LocalizationKey _taskRallySetup;

        [SerializeField]
        private LocalizationKey _taskRallyMarching;

        [SerializeField]
        private LocalizationKey _taskRallyMarchingParticipant;

        [SerializeField]
        private LocalizationKey _taskRallyWaiting;

        [SerializeField]
        private LocalizationKey _taskRallyDefenseWaiting;

        [SerializeField]
        private LocalizationKey _travelAny;

        [SerializeField]
        private LocalizationKey _travelMarchInterception;

        [SerializeField]
        private LocalizationKey _travelMarchSabotage;

        [SerializeField]
        private LocalizationKey _travelReinforcement;

        [SerializeField]
        private LocalizationKey _travelScout;

        [SerializeField]
        private LocalizationKey _unknown;

        [SerializeField]
        private LocalizationKey _ownMarch;

        [SerializeField]
        private LocalizationKey _allyMarch;

        [SerializeField]
        private LocalizationKey _enemyMarch;

        [SerializeField]
        private LocalizationKey _marchTargetMarch;

        [SerializeField]
        LocalizationKey _marchTargetEncampment;

        [SerializeField]
        LocalizationKey _marchTargetMiningCamp;

        [SerializeField]
        LocalizationKey _marchTargetRally;

        [SerializeField]
        private LocalizationKey _marchTargetBase;

        /// <summary>
        /// Checked in list order by GetMarchDescription; the first rule matching both type and
        /// status wins, so earlier entries override later ones.
        /// </summary>
        [SerializeField]
        private List<MarchLocalizationRule> _marchLocalizationRules;

        /// <summary>
        /// Per-status keys, indexed by march status, used when no rule matches.
        /// </summary>
        [SerializeField]
        private MarchStatusLocalizationKeys _statusDescription;

        [SerializeField]
        private MarchStatusLocalizationKeys _statusProgress;
        #endregion

        private MarchSystem _marchSystem;
        private WorldMapSystem _worldMapSystem;

        /// <summary>
        /// One inspector-editable entry mapping a march type and status pair to a description key.
        /// </summary>
        [Serializable]
        public class MarchLocalizationRule
        {
            public MarchType MarchType;
            public MarchStatus MarchStatus;
            public LocalizationKey LocalizationKey;
        }

        void Start()
        {
            _worldMapSystem = Systems.Get<WorldMapSystem>();
            _marchSystem = Systems.Get<MarchSystem>();
            _marchSystem.SetHelper(this);
        }

        #region From March Display Helper
        public LocalizationKey GetMarchDescription(March march)
        {
            // Returning marches always get the same key, ahead of any rule.
            if (_marchSystem.IsMarchReturning(march))
            {
                return _anyReturning;
            }

            for (var i = 0; i < _marchLocalizationRules.Count; ++i)
            {
                var localizationRule = _marchLocalizationRules[i];
                if (march.MarchData.Type == localizationRule.MarchType && march.Status == localizationRule.MarchStatus)
                {
                    return localizationRule.LocalizationKey;
                }
            }

            return _statusDescription[march.Status];
        }

        /// <summary>
        /// Own marches first, then allied ones by the march helper's alliance check; everything
        /// else reads as enemy.
        /// </summary>
        public LocalizationKey GetMarchInfo(March march)
        {
            if (_marchSystem.IsOwnMarch(march))
            {
                return _ownMarch;
            }

            if (_marchSystem.MarchHelper.IsMarchAllied(march))
            {
                return _allyMarch;
            }

            return _enemyMarch;
        }

        public LocalizationKey GetMarchTargetName(March march)
        {
            // A positive target march id means the march targets another march rather than a map
            // object.
            if (march.TargetMarchId > 0)
            {
                var targetMarch = _marchSystem.GetMarch(march.TargetMarchId);
                if (targetMarch != null)
                {
                    // A rally target takes priority over the target march's status.
                    if (_marchSystem.IsRally(targetMarch))
                    {
                        return _marchTargetRally;
                    }

                    switch (targetMarch.Status)
                    {
                        // The InEmcampment status shows the encampment name, and
                        // InDefenseLocation shows the mining camp name.
                        case MarchStatus.InEmcampment:
                            return _marchTargetEncampment;
                        
                        case MarchStatus.InDefenseLocation:
                            return _marchTargetMiningCamp;
                    }
                }

                // Used when the target march is not found or its status has no specific key.
                return _marchTargetMarch;
            }

            // Only player bases and encampments have specific names; other object types, or a
            // missing object, fall through to the unknown key.
            var worldMapObject = _worldMapSystem.GetObjectById(march.TargetWorldMapObjectId);
            if (worldMapObject != null)
            {
                switch (_worldMapSystem.GetObjectType(worldMapObject))
                {
                    case WorldMapObjectType.PlayerBase:
                        return _marchTargetBase;
                    case WorldMapObjectType.Encampment:
                        return _marchTargetEncampment;
                }
            }

            return _unknown;
        }

        public LocalizationKey GetMarchProgressStatus(March march)
        {
            // Looks the key up by status in the progress key set; the march type plays no part.
            return _statusProgress[march.Status];
        }

        #endregion

    }
}
