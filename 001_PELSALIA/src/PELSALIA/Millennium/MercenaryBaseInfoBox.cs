/*
 * Info box for a mercenary base, where an attack costs one PvE licence, tracked through a
 * ResourceModel looked up in InitializeData. The attack slot shows the attack button when enough
 * licences are held, and a button that goes to the licence resource otherwise. While listening,
 * the box observes the licence model and polls each update below capacity, refreshing the
 * production label with the time to the next licence or a max text. AddListeners and
 * RemoveListeners register and remove the observer and the update callback as a pair.
 */
using System;
using ElroRia.Millennium.Stats;
using ElroRia.Millennium.Stats.Resources;
using ElroRia.Millenium.UI.GoTo;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium {
    public class MercenaryBaseInfoBox : InfoBoxWidget, ElroRia.Moonshots.Shared.IObserver<ResourceModel> {
        [SerializeField]
        [SlotConstrain(typeof(MercenaryBaseLoot))]
        protected SlotContent Loot;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent PveLicenseIcon;

        [SerializeField]
        public DefaultButtonParameters AttackButton;

        [SerializeField]
        public DefaultButtonParameters GetLicencesButton;

        [SerializeField]
        public WodIdAsset PveLicensesPossessed;

        private ResourceModel _pveLicenses;
        private const long ATTACK_COST_IN_LICENCES = 1;

        protected override void Awake() {
            // The lambdas read WorldMapInfoBoxHelper only when pressed, so it is fine that
            // base.Awake assigns it afterwards.
            GetLicencesButton.Action = () => WorldMapInfoBoxHelper.OnButtonPressed(GetLicences, Model);
            AttackButton.Action = () => WorldMapInfoBoxHelper.OnButtonPressed(WorldMapInfoBoxHelper.OnAttackPressed, Model);
            AttackButton.OptionalInlineText = ATTACK_COST_IN_LICENCES.ToString();

            base.Awake();
        }

        protected override IPromise InitializeData() {
            _pveLicenses = Systems.Get<MillenniumStatsSystem>().GetResourceModelByStatId(PveLicensesPossessed.Id);

            // Loot and the licence icon spawn alongside the base content; the loot setup
            // dereferences Model.WorldMapObject.MercenaryBaseData.
            return Promise.All(base.InitializeData(), SpawnContentInLayout(Loot, new LootBaseParameters().Set(null, Model.WorldMapObject.MercenaryBaseData.ConfigWodId, true)), SpawnContentInLayout(PveLicenseIcon, PveLicenseIcon.Parameters));
        }

        protected override void AddListeners() {
            // Relies on _pveLicenses having already been set by InitializeData.
            UpdatesManager.AddUpdate(UpdateProduction);
            _pveLicenses.AddObserver(this);

            base.AddListeners();
        }

        protected override void RemoveListeners() {
            UpdatesManager.RemoveUpdate(UpdateProduction);
            _pveLicenses.RemoveObserver(this);

            base.RemoveListeners();
        }

        public void OnObservableChanged(ResourceModel resourceModel) {
            UpdateInfoBox();
        }

        private void UpdateProduction() {
            // At or above capacity the label shows the max text, so polling skips the refresh.
            if (_pveLicenses.CurrentValue < _pveLicenses.Capacity) {
                UpdateInfoBox();
            }
        }

        protected void UpdateInfoBox() {
            LabelWidget pveLicenseProduction = GetLabel(InfoBoxGroup.PveLicenseProduction, Texts);

            if (pveLicenseProduction != null) {
                pveLicenseProduction.SetText(GetPveLicenseProductionText());
            }
        }

        protected override LabelParameters GetTextParameters(InfoBoxGroup infoBoxGroup) {
            if (infoBoxGroup == InfoBoxGroup.PveLicenseCount) {
                // Both values are truncated, so 2.7 of 5 licences shows as 2 and 5.
                return GetLabelParameters(Prefabs.ProportionKey.Text(Math.Truncate(_pveLicenses.CurrentValue), Math.Truncate(_pveLicenses.Capacity)));
            }

            if (infoBoxGroup == InfoBoxGroup.PveLicenseProduction) {
                return GetLabelParameters(GetPveLicenseProductionText());
            }

            return base.GetTextParameters(infoBoxGroup);
        }

        private LabelParameters GetLabelParameters(string localizedText) {
            return WorldMapInfoBoxHelper.GetLabelParameters(localizedText, Prefabs.DefaultLabelText);
        }

        protected override DefaultButtonParameters GetButtonParameters(InfoBoxButtonType buttonType) {
            if (buttonType == InfoBoxButtonType.Attack) {
                // With fewer licences than one attack costs, the slot offers GetLicencesButton
                // instead.
                return _pveLicenses.CurrentValue >= ATTACK_COST_IN_LICENCES ? AttackButton : GetLicencesButton;
            }

            return base.GetButtonParameters(buttonType);
        }

        private void GetLicences(InfoBoxParameters model) {
            // Opens the go-to flow for the licence resource, passing the attack cost as its
            // parameter.
            EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToResource, PveLicensesPossessed.Id).SetParameters(ATTACK_COST_IN_LICENCES));
        }

        private string GetPveLicenseProductionText() {
            return _pveLicenses.CurrentValue < _pveLicenses.Capacity ? GetSecondsTillNextPveLicense().ToTimeString() : Prefabs.PveLicenseCountMax.Text();
        }

        public double GetSecondsTillNextPveLicense() {
            // 3600 divided by Production gives seconds per licence if Production is an hourly
            // rate; the fractional part of the missing licences times that is the time left. For
            // example, Production 2 gives 1800, and capacity 10 with current 7.25 leaves 2.75
            // missing, fraction 0.75, so the result is 1350 seconds.
            double allInLicensesPerSecond = 3600.0D / _pveLicenses.Production;
            double missingLicensesTillMax = _pveLicenses.Capacity - _pveLicenses.CurrentValue;
            return (missingLicensesTillMax - Math.Truncate(missingLicensesTillMax)) * allInLicensesPerSecond;
        }
    }
}
