/*
 * Builds the display data for a march info box: which dialog to open, the progress-bar timing, the
 * text for each info group, and the action buttons with their visibility, enabled state and
 * labels. Start hands this instance to MarchSystem, and every later call reads the systems cached
 * there, so nothing here may be used before Start has run. Ownership is checked before alliance,
 * and a march that is neither is treated as an enemy. Button presses go back through MarchSystem
 * helpers, or through an event that opens the rally screen.
 */
namespace PELSALIA.Millennium
{
    using System;
    using System.Collections.Generic;
    using Com.Elroria.Millennium.Protobuf.Marches;
    using ElroRia.Millenium.WorldMap;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;

    public class MarchInfoBoxHelper : MonoBehaviour
    {
        [SerializeField]         protected LocalizationKey SpeedUpKey;
        [SerializeField]         protected LocalizationKey InterceptKey;
        [SerializeField]         protected LocalizationKey ReinforceKey;
        [SerializeField]         protected LocalizationKey AttackKey;
        [SerializeField]         protected LocalizationKey RecallKey;
        [SerializeField]         protected LocalizationKey GoHomeKey;
        [SerializeField]         protected LocalizationKey ScoutKey;
        [SerializeField]         protected LocalizationKey GotoKey;
        [SerializeField]         protected LocalizationKey MaxSpeedKey;
        /// <summary>
        /// Dialog sets keyed by march type, each holding separate dialogs for own, ally and enemy
        /// marches.
        /// </summary>
        [SerializeField]         protected MarchInfoDialogs InfoDialogs;
        [SerializeField] public  InfoBoxPrefabs Prefabs;

        /// <summary>
        /// Fallback text for groups that have no value, localized again on every read.
        /// </summary>
        protected string Unknown => _localizationSystem.Text(this.Prefabs.UnknownKey);

        private MarchSystem _marchSystem;
        private WorldMapSystem _worldMapSystem;
        private LocalizationSystem _localizationSystem;
        private TrackerSystem _trackerSystem;

        void Start()
        {
            this._worldMapSystem = Systems.Get<WorldMapSystem>();
            this._localizationSystem = Systems.Get<LocalizationSystem>();
            this._trackerSystem = Systems.Get<TrackerSystem>();
            this._marchSystem = Systems.Get<MarchSystem>();
            this._marchSystem.SetHelper(this);
        }

        public GenericDialogData GetInfoDialogData(InfoBoxParameters model)
        {
            // Picks the dialog set for the march type, then takes the own dialog first, the ally
            // dialog second and the enemy dialog otherwise.
            var dialog = InfoDialogs[model.March.MarchData.Type];

            if (this._marchSystem.IsOwnMarch(model.March))
            {
                return dialog.Own;
            }
            else if (this._marchSystem.MarchHelper.IsMarchAllied(model.March))
            {
                return dialog.Ally;
            }

            return dialog.Enemy;
        }

        /// <summary>
        /// Active marches get a bar only when they are own or allied, and active enemy marches
        /// return null. Every other status uses the march's own duration data, or returns null when
        /// that data is missing.
        /// </summary>
        public TimeProgressBarData GetProgressBarData(InfoBoxParameters model)
        {
            var durationData = model.March.DurationData;

            if (model.March.Status == MarchStatus.Active)
            {
                if (this._marchSystem.IsOwnMarch(model.March))
                {
                    // Own active marches compare the world-map helper's timing with the march's
                    // duration data and keep whichever has less time left. Example: a 600 s
                    // duration with 200 s elapsed leaves 400; if the world-map data reports 300
                    // remaining, its total and 300 are returned, otherwise 600 and 400.
                    var data = this._worldMapSystem.WorldMapInfoBoxHelper.GetProgressBarData(model);

                    // Missing duration data makes both the total and the remaining time 0.
                    var totalTime = durationData?.SecondsDuration ?? 0;
                    var remainingTime = durationData != null ? durationData.SecondsDuration - durationData.SecondsSinceStart : 0;

                    if (data != null && data.RemainingTime < remainingTime )
                    {
                        return new TimeProgressBarData(data.TotalTime, data.RemainingTime);
                    }
    
                    return new TimeProgressBarData(totalTime, remainingTime);
                }
                else if (this._marchSystem.MarchHelper.IsMarchAllied(model.March))
                {
                    return this._worldMapSystem.WorldMapInfoBoxHelper.GetProgressBarData(model);
                }

                return null;
            }

            return durationData != null ? new TimeProgressBarData(durationData.SecondsDuration, durationData.SecondsDuration - durationData.SecondsSinceStart) : null;
        }

        /// <summary>
        /// Clears LocId and sets LocalizedText on a clone of the default label, so the result
        /// carries the finished string instead of a localization key.
        /// </summary>
        public LabelParameters GetLabelParameters(string text, LabelParameters defaultLabel)
        {
            var data = defaultLabel.Clone();
            data.LocId = null;
            data.LocalizedText = text;
            return data;
        }
        
        public LabelParameters GetTextParameters(InfoBoxGroup infoBoxGroup, March march)
        {
            return GetLabelParameters(GetText(infoBoxGroup, march), this.Prefabs.DefaultLabelText);
        }
        
        /// <summary>
        /// Resolves the display text for one info group. Alliance and Power break out of the switch
        /// when their data is missing, and any group not handled here falls through to the
        /// world-map helper with the owner's WorldMapPlayerInfo.
        /// </summary>
        public string GetText(InfoBoxGroup infoBoxGroup, March march)
        {
            switch (infoBoxGroup)
            {
                case InfoBoxGroup.Info:
                {
                    return this._localizationSystem.Text(this._marchSystem.MarchLocalizationHelper.GetMarchInfo(march));
                }
                case InfoBoxGroup.Owner:
                {
                    return this._worldMapSystem.WorldMapHelper.GetPlayerName(march.MarchData.PlayerId, true);
                }
                case InfoBoxGroup.Alliance:
                {
                    var allianceInfo = this._trackerSystem.Get<Com.Elroria.Millennium.Protobuf.Alliance.Alliance>(march.AllianceId);
                    if (allianceInfo != null)
                    {
                        // Formats the alliance with NameAndTagKey, giving the tag first and then
                        // the name.
                        return this._localizationSystem.Text(this.Prefabs.NameAndTagKey, allianceInfo.AllianceTag, allianceInfo.AllianceName);
                    }
                    break;
                }
                case InfoBoxGroup.Target:
                {
                    var coordinates = this._marchSystem.GetTargetPosition(march);
                    // Shows region, X and Y, or the unknown text when no target position is found.
                    return coordinates != null ? this._localizationSystem.Text(this.Prefabs.LocationFormatKey, coordinates.RegionId, coordinates.X, coordinates.Y) : this.Unknown;
                }
                case InfoBoxGroup.Units:
                {
                    var unitCount = this._marchSystem.MarchHelper.GetMarchUnitCount(march);
                    // A unit count of 0 or less shows the unknown text.
                    return unitCount > 0 ? unitCount.ToQuantityString() : this.Unknown;
                }
                case InfoBoxGroup.Power:
                {
                    // Power is read from the march stat whose id matches the configured power
                    // stat.
                    var stat = march.MarchData.MarchStats.Find(stat => stat.StatId == this.Prefabs.PowerPlayerStat.Id);

                    if (stat != null)
                    {
                        return this._localizationSystem.Number(stat.CurrentValue);
                    }
                    break;
                }
                case InfoBoxGroup.Status:
                {
                    return this._marchSystem.MarchLocalizationHelper.GetMarchDescription(march).Text();
                }
            }

            return this._worldMapSystem.WorldMapInfoBoxHelper.GetText(infoBoxGroup, this._trackerSystem.Get<WorldMapPlayerInfo>(march.MarchData.PlayerId));
        }
            
        /// <summary>
        /// Builds four buttons in a fixed order; Goto is not part of this list.
        /// </summary>
        public List<DefaultButtonParameters> GetButtonParameters(March march)
        {
            var buttonData = new List<DefaultButtonParameters>{
                this.GetButtonParameters(march, MarchButtonType.SpeedUp),
                this.GetButtonParameters(march, MarchButtonType.ReinforceIntercept),
                this.GetButtonParameters(march, MarchButtonType.Recall),
                this.GetButtonParameters(march, MarchButtonType.Scout),
            };

            return buttonData;
        }

        /// <summary>
        /// Starts from a Clone() of the given button parameters, or of Prefabs.DefaultButton when
        /// none are passed, then sets the action, visibility and label for the button type. Only
        /// SpeedUp sets Enabled, and Goto sets no visibility, so those values come from the cloned
        /// parameters.
        /// </summary>
        public DefaultButtonParameters GetButtonParameters(March march, MarchButtonType marchButtonType, DefaultButtonParameters defaultButton = null)
        {
            var data = defaultButton != null ? defaultButton.Clone() : Prefabs.DefaultButton.Clone();

            switch (marchButtonType)
            {
                case MarchButtonType.SpeedUp:
                {
                    // Speed-up is allowed only when movement data exists and the current tiles per
                    // hour is below that data's max speed.
                    bool _enableSpeedup = march.MovementData != null && this._marchSystem.MarchMovementHelper.GetMarchTilesPerHour(march) < march.MovementData.MaxSpeed;
                    data.Action = () => this.OnSpeedUpPressed(march);
                    // Shown only on the player's own outbound marches.
                    data.Visible = this._marchSystem.IsOwnMarch(march) && march.Status == MarchStatus.Outbound;
                    // The label is replaced only on buttons without an icon. When speed-up is not
                    // allowed, the label is the max-speed one and the button is disabled.
                    if (data.Icon == null)
                    {
                        data.LocId = _enableSpeedup ? this.SpeedUpKey : this.MaxSpeedKey;
                    }
                    data.Enabled = _enableSpeedup;
                    break;
                }
                case MarchButtonType.ReinforceIntercept:
                {
                    data.Action = () => this.OnReinforceInterceptPressed(march);
                    data.Visible = this.IsMarchTargetable(march);
                    // Allied marches get the reinforce label; other marches get attack when
                    // stationed and intercept otherwise.
                    data.LocId = this._marchSystem.MarchHelper.IsMarchAllied(march) ? this.ReinforceKey : this._marchSystem.IsMarchStationed(march) ? this.AttackKey : this.InterceptKey;
                    break;
                }
                case MarchButtonType.Recall:
                {
                    data.Action = () => this.OnRecallPressed(march);
                    // Shown for own marches that MarchSystem does not report as returning.
                    data.Visible = !this._marchSystem.IsMarchReturning(march) && this._marchSystem.IsOwnMarch(march);
                    // Returning-home and active marches get the go-home label; all other statuses
                    // get recall.
                    data.LocId = march.Status == MarchStatus.ReturningHome || march.Status == MarchStatus.Active ? this.GoHomeKey : this.RecallKey;
                    break;
                }
                case MarchButtonType.Goto:
                {
                    data.Action = () => this.OnGotoPressed(march);
                    data.LocId = this.GotoKey;
                    break;
                }
                case MarchButtonType.Scout:
                {
                    data.Action = () => this.OnScoutPressed(march);
                    // Scouting is offered only for targetable marches that are not allied.
                    data.Visible = this.IsMarchTargetable(march) && !this._marchSystem.MarchHelper.IsMarchAllied(march);
                    data.LocId = this.ScoutKey;
                    break;
                }
            }

            return data;
        }

        /// <summary>
        /// Decides whether the reinforce/intercept and scout buttons can target the march.
        /// Remaining capacity is capacity minus unit count; for example, capacity 100 with 100
        /// units leaves 0, which rules out own marches in the cases that need spare capacity.
        /// </summary>
        private bool IsMarchTargetable(March march)
        {
            var remainingCapacity = this._marchSystem.MarchHelper.GetMarchCapacity(march) - this._marchSystem.MarchHelper.GetMarchUnitCount(march);
            var isOwn = this._marchSystem.IsOwnMarch(march);
            var isAlliedMarch = this._marchSystem.MarchHelper.IsMarchAllied(march);

            if (this._marchSystem.IsMarchStationed(march))
            {
                // Stationed but not at a target: an own march with spare capacity qualifies, and
                // so does any non-allied march.
                if (march.Status != MarchStatus.StationedTarget)
                {
                    return (isOwn && remainingCapacity > 0) || !isAlliedMarch;
                }
                // Stationed at a target: only allied marches owned by someone else qualify.
                return !isOwn && isAlliedMarch;
            }

            // A march that is not stationed needs MarchSystem to report it as targetable, and the
            // mining rig level must be at least the level required for interception.
            var miningRigLevel = Systems.Get<ElroRia.Millenium.Buildings.MillenniumBuildingSystem>().GetMiningRigLevel();
            var miningRigLevelNeeded = this._marchSystem.MarchHelper.GetLevelRequiredForInterception();
            var isTargetable = this._marchSystem.IsMarchTargetable(march) && miningRigLevel >= miningRigLevelNeeded;

            // Of those, an allied march must be own or a rally, and an own march also needs spare
            // capacity.
            return isTargetable && (!isAlliedMarch || isOwn || this._marchSystem.IsRally(march)) && (!isOwn || remainingCapacity > 0);
        }

        public void OnRecallPressed(March march)
        {
            this._marchSystem.MarchHelper.RecallMarch(march);
        }

        public void OnReinforceInterceptPressed(March march)
        {
            // An allied march owned by another player opens the rally screen; every other march
            // starts a send-march setup for this march id.
            if (this._marchSystem.MarchHelper.IsMarchAllied(march) && !this._marchSystem.IsOwnMarch(march))
            {
                EventsManager.SendEvent<OpenRallyScreenEvent>(new OpenRallyScreenEvent().Set(new RallyScreenParameters{March = march}));
                return;
            }

            this._marchSystem.MarchSetupHelper.SetupMarch(march.MarchData.Id, MarchType.Send);
        }

        public void OnSpeedUpPressed(March march)
        {
            this._marchSystem.MarchHelper.SpeedUpMarch(march);
        }

        public void OnScoutPressed(March march)
        {
            this._marchSystem.MarchSetupHelper.SetupMarch(march.MarchData.Id, MarchType.Scout);
        }

        public void OnGotoPressed(March march)
        {
            this._marchSystem.MarchHelper.SelectMarch(march.MarchData.Id);
        }
    }
    
    [Serializable]
    public class MarchInfoDialog
    {
        public GenericDialogData Own;
        public GenericDialogData Ally;
        public GenericDialogData Enemy;
    }

    [Serializable]
    public class MarchInfoDialogKeyValuePair : SerializedKeyValuePair<MarchType, MarchInfoDialog>
    {
    }

    [Serializable]
    public class MarchInfoDialogs : SerializedDictionary<MarchInfoDialogKeyValuePair, MarchType, MarchInfoDialog>
    {
    }
}
