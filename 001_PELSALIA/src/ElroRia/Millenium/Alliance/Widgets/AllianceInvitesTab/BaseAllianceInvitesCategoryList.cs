/*
 * Shows the alliance invites of one category under a localized title. Entries are built from the
 * recruitment handler's invites for the model's category, and each invite is resolved to an
 * alliance candidate. The widget hides itself when no entries remain. OnDataChanged rebuilds the
 * entries, refreshes the spawned list in place, and rewrites the title only when its text changed.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance.Widgets.JoinAlliance;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets.AllianceInvitesTab
{
    public class BaseAllianceInvitesCategoryList :
        Widget<BaseAllianceInvitesCategoryListParameters>
    {
        [SlotConstrain(typeof(SectionTitle))]
        [SerializeField]
        protected SectionTitleSlotContent InvitesCategoryTitle;

        [SlotConstrain(typeof(EntryList))]
        [SerializeField]
        protected EntryListSlotContent InvitesCategoryList;

        protected override IPromise InitializeData()
        {
            InvitesCategoryList.Parameters.EntriesParameters = GetAllianceInvitesEntriesParameters();
            // The title key is the alliance affix format filled with the category type.
            string localizationKeyId = Systems.Get<IAffixesHolder>().Affixes.AllianceBasicName.Format(Model.CategoryType);
            InvitesCategoryTitle.Parameters.Text = Systems.Get<LocalizationSystem>().Text(localizationKeyId);
            // The sequence spawns the title before the list.
            return Promise.Sequence(() => SpawnContentInLayout(InvitesCategoryTitle, InvitesCategoryTitle.Parameters),
                () => SpawnContentInLayout(InvitesCategoryList, InvitesCategoryList.Parameters));
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // Empty categories hide both the widget and its title.
            Visible = InvitesCategoryList.Parameters.EntriesParameters.Count > 0;
            InvitesCategoryTitle.As<SectionTitle>().Visible = InvitesCategoryList.Parameters.EntriesParameters.Count > 0;
        }

        protected override IPromise OnDataChanged()
        {
            InvitesCategoryList.Parameters.EntriesParameters = GetAllianceInvitesEntriesParameters();
            // Here only the widget's own visibility is recomputed; the title keeps the visibility
            // set in OnInitialized.
            Visible = InvitesCategoryList.Parameters.EntriesParameters.Count > 0;
            InvitesCategoryList.As<EntryList>().UpdateData(InvitesCategoryList.Parameters);
            string localizationKeyId = Systems.Get<IAffixesHolder>().Affixes.AllianceBasicName.Format(Model.CategoryType);
            string localizedTitle = Systems.Get<LocalizationSystem>().Text(localizationKeyId);
            // This compares against and assigns the localized text, as in InitializeData.
            if (InvitesCategoryTitle.Parameters.Text != localizedTitle)
            {
                InvitesCategoryTitle.Parameters.Text = localizedTitle;
                InvitesCategoryTitle.As<SectionTitle>().Text = localizedTitle;
            }
            return base.OnDataChanged();
        }

        /// <summary>
        /// Invites whose alliance candidate cannot be found are skipped, so the count can be lower
        /// than the invite count. The entries are returned as objects to fit the entry list's
        /// parameter list.
        /// </summary>
        private List<object> GetAllianceInvitesEntriesParameters()
        {
            List<JoinAllianceEntryParameters> entryParametersList = new List<JoinAllianceEntryParameters>();
            var invites = Systems.Get<AllianceSystem>().AllianceRecruitmentHandler.GetInvitesCategoryListByType(Model.CategoryType);
            for (int index = 0; index < invites.Count; ++index)
            {
                var alliance = Systems.Get<AllianceSystem>().GetAllianceCandidateById(invites[index].AllianceId);
                if (alliance != null)
                    entryParametersList.Add(new JoinAllianceEntryParameters(alliance, Model.CategoryType));
            }
            return entryParametersList.ConvertAll(entry => (object) entry);
        }
    }
}
