/*
 * One row of the help list. It shows the requesting member's name and a description chosen by task
 * kind. A progress bar shows received against maximum helps. A help button appears only for other
 * players' requests that still have room. The button calls the OnHelpAction callback from the
 * entry's parameters, passing the parameters back. OnDataChanged refreshes all of these when the
 * model changes.
 */
using PELSALIA.Millennium;

using ElroRia.Millenium.Quest;
using ElroRia.Millenium.Research;

using ElroRia.Moonshots.Shared;

using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets.AllianceHelpScreen
{
    public class AllianceHelpScreenEntry : ListEntry<AllianceHelpScreenEntryParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Title;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Description;

        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent Button;

        [SerializeField]
        [SlotConstrain(typeof(ProgressBar))]
        protected SlotContent Progressbar;

        /// <summary>
        /// Description keys for building, research and healing requests, chosen in
        /// GetDescriptionText.
        /// </summary>
        [SerializeField]
        private LocalizationKey basicalliance_alliancehelpmybuildingupgrade_desc_id;

        [SerializeField]
        private LocalizationKey basicalliance_alliancehelpmyresearch_desc_id;

        [SerializeField]
        private LocalizationKey basicalliance_alliancehelpmyunitsheal_desc_id;

        /// <summary>
        /// Example: another member's request at 3 of 5 helps shows the button; at 5 of 5, or for
        /// the player's own request, it is hidden.
        /// </summary>
        private bool ShouldShowButton
        {
            get
            {
                bool isNotFromPlayer = Model.AllianceHelp.AllianceMemberId != Systems.Get<AccountSystem>().PlayerId;
                bool canHelp = Model.AllianceHelp.HelpBar.ReceivedHelp < Model.AllianceHelp.HelpBar.MaximumNumberOfHelp;

                return isNotFromPlayer && canHelp;
            }
        }

        protected override IPromise InitializeData()
        {
            Button.Parameters.Action = OnEntryButton;
            Description.Parameters.LocalizedText = GetDescriptionText();
            Title.Parameters.Text = Model.AllianceHelp.AllianceMemberName;

            // Promise.All starts every slot spawn together instead of one after another.
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(Title, Title.Parameters),
                SpawnContentInLayout(Description, Description.Parameters),
                SpawnContentInLayout(Progressbar),
                SpawnContentInLayout(Button, Button.Parameters)
            );
        }

        /// <summary>
        /// Checks building first, then research, then hospitals; a help with none of these gets an
        /// empty description.
        /// </summary>
        private string GetDescriptionText()
        {
            LocalizationSystem localizationSystem = Systems.Get<LocalizationSystem>();

            if (Model.AllianceHelp.BuildingTask != null)
            {
                return basicalliance_alliancehelpmybuildingupgrade_desc_id.Text();
            }
            if (Model.AllianceHelp.ResearchTask != null)
            {
                ResearchSystem researchSystem = Systems.Get<ResearchSystem>();
                string researchName = researchSystem.GetResearchName(Model.AllianceHelp.ResearchTask.LevelWodId);
                // The research name and an empty string are passed as the format arguments.
                return localizationSystem.Text(basicalliance_alliancehelpmyresearch_desc_id, researchName, string.Empty);
            }
            if (Model.AllianceHelp.HospitalsTask != null)
            {
                long totalUnitsToHeal = 0;
                // Sums Amount across all unit entries, so units of 10 and 15 give 25.
                for (int i = 0; i < Model.AllianceHelp.HospitalsTask.UnitsList.Count; i++)
                {
                    totalUnitsToHeal += Model.AllianceHelp.HospitalsTask.UnitsList[i].Amount;
                }

                return localizationSystem.Text(basicalliance_alliancehelpmyunitsheal_desc_id, totalUnitsToHeal);
            }

            return string.Empty;
        }

        /// <summary>
        /// InitializeData does not set the progress bar or button visibility, so OnDataChanged runs
        /// here to apply them.
        /// </summary>
        public override void OnInitialized()
        {
            base.OnInitialized();
            OnDataChanged();
        }

        private void SetProgressbar()
        {
            int totalProgression = Model.AllianceHelp.HelpBar.MaximumNumberOfHelp;
            int currentProgression = Model.AllianceHelp.HelpBar.ReceivedHelp;

            // Fill is received divided by maximum as a float, so 2 of 5 gives 0.4.
            Progressbar.As<ProgressBar>().SetPrimaryFillValue((float)currentProgression / totalProgression);
            Progressbar.As<ProgressBar>().SetLocalizedLeftText(Systems.Get<QuestsSystem>().GetLocalizedAmountText(currentProgression, totalProgression));
            Progressbar.As<ProgressBar>().SetRightText(string.Empty);
        }

        private void OnEntryButton()
        {
            long taskId = Model.GetTaskIdFromHelp();

            // A task id of 0 means the help has no known task, and the button click is ignored.
            if (taskId > 0)
            {
                Model.OnHelpAction(Model);
            }
        }

        protected override IPromise OnDataChanged()
        {
            SetProgressbar();
            Description.As<LabelWidget>().SetTextRaw(GetDescriptionText());
            Title.As<LabelWidget>().SetTextRaw(Model.AllianceHelp.AllianceMemberName);

            // The visibility update is skipped while the button content has not been spawned.
            if(Button.contentInstance != null)
                Button.As<DefaultButtonWidget>().Visible = ShouldShowButton;

            return base.OnDataChanged();
        }
    }
}
