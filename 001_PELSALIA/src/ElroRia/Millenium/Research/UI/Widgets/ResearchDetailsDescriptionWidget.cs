/*
 * Builds the text block of a research details header: a description line naming the
 * characteristic, plus a current-rank line and a next-rank line that describe the first ability of
 * the current and next research levels. RefreshData fills the three label parameters from the
 * model. InitializeData or ApplyParameters then spawns, reuses or disposes the labels and shows or
 * hides their slots. The current-rank line is kept only while the model has no task to show, the
 * next-rank line only while a next level exists, and a slot whose text is empty is hidden.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.Research.UI.Widgets;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Shared;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// @ingroup Research
/// @{
/// </summary>

/// <summary>
/// Widget that shows the description and the current and next ability of a research node.
///
///   This widget is used in ResearchDetailsHeader.
/// </summary>
namespace ElroRia.Millenium.Research.UI.Widgets
{
    public class ResearchDetailsDescriptionWidget : Widget<ResearchDetailsHeaderParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Description;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent CurrentRank;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent NextRank;

        [SerializeField]
        protected Affix AbilityCurrentAffix;

        [SerializeField]
        protected Affix AbilityCurrentNoneAffix;

        [SerializeField]
        protected Affix AbilityNextAffix;

        [SerializeField]
        protected Affix AbilityNextMasteredAffix;

        /// <summary>
        /// Ability ids for which both rank lines are left blank; IsAbilityInList matches them by Id
        /// against the first ability of the current or next level, and a null ability never
        /// matches.
        /// </summary>
        [SerializeField]
        private List<WodIdAsset> _exludedWodIdsAsAbility;

        /// <summary>
        /// Passed as the section argument when the stat formatting helper turns an ability quantity
        /// into text.
        /// </summary>
        [SerializeField]
        private ScriptableString _section;

        private MillenniumLocalizationSystem _localizationSystem;
        private StatFormattingHelper _formattingHelper;

        /// <summary>
        /// Initializes data content.
        /// </summary>
        protected override IPromise InitializeData()
        {
            _localizationSystem = Systems.Get<MillenniumLocalizationSystem>();
            _formattingHelper = Systems.Get<MillenniumStatsSystem>().StatFormattingHelper;
            // Texts are filled before spawning so each label starts with its final text. A rank
            // line that is not wanted gives an already resolved promise in its place.
            RefreshData();

            return Promise.Sequence(
                    () => SpawnContentInLayout(Description, Description.Parameters),
                    () => (Model.TaskToShow == null ? SpawnContentInLayout(CurrentRank, CurrentRank.Parameters) : Promise.Resolved()),
                    () => (Model.NextResearch != null ? SpawnContentInLayout(NextRank, NextRank.Parameters) : Promise.Resolved())
                );
        }

        private bool IsAbilityInList(IQuantityItemWod ability)
        {
            if (ability != null)
            {
                for (var index = 0; index < _exludedWodIdsAsAbility.Count; index++)
                {
                    if (ability.Id == _exludedWodIdsAsAbility[index].Id)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // The current line hides when a task is shown or its text is empty; the next line
            // hides when there is no next level or its text is empty.
            RefreshWidgetVisibility(CurrentRank,
                                    Model.TaskToShow == null && !string.IsNullOrEmpty(CurrentRank.Parameters.Text));
            RefreshWidgetVisibility(NextRank,
                                    !string.IsNullOrEmpty(NextRank.Parameters.Text) && Model.NextResearch != null);
            // Rich text is turned on for both rank labels; SetRichText skips a slot that has no
            // label spawned.
            SetRichText(CurrentRank);
            SetRichText(NextRank);
        }

        private void SetRichText(LabelSlotContent labelSlotContent, bool richText = true)
        {
            LabelWidget label = labelSlotContent.As<LabelWidget>();
            if (label != null)
            {
                label.SetRichText(richText);
            }
        }

        public override void ApplyParameters(ResearchDetailsHeaderParameters parameters)
        {
            // Model is replaced before base.ApplyParameters and RefreshData so the texts are
            // rebuilt from the new parameters.
            Model = parameters;
            base.ApplyParameters(parameters);
            RefreshData();

            // While a task is shown, a current-rank label spawned earlier is disposed; its slot is
            // not hidden here.
            if (Model.TaskToShow != null && CurrentRank.As<LabelWidget>() != null)
            {
                CurrentRank.Dispose();
            }

            if (Model.TaskToShow == null)
            {
                // With no label yet, one is spawned and the slot visibility is set only once the
                // spawn resolves; otherwise the existing label gets the new text at once.
                if (CurrentRank.As<LabelWidget>() == null)
                {
                    SpawnContentInLayout(CurrentRank, CurrentRank.Parameters)
                        .Then(widget =>
                              {
                                  RefreshWidgetVisibility(CurrentRank, !string.IsNullOrEmpty(CurrentRank.Parameters.Text));
                              });
                }
                else
                {
                    CurrentRank.As<LabelWidget>().ApplyParameters(CurrentRank.Parameters);
                    RefreshWidgetVisibility(CurrentRank, !string.IsNullOrEmpty(CurrentRank.Parameters.Text));
                }
            }

            if (Model.NextResearch != null)
            {
                if (NextRank.As<LabelWidget>() == null)
                {
                    SpawnContentInLayout(NextRank, NextRank.Parameters)
                        .Then(widget =>
                              {
                                  RefreshWidgetVisibility(NextRank, !string.IsNullOrEmpty(NextRank.Parameters.Text));
                              });
                }
                else
                {
                    NextRank.As<LabelWidget>().ApplyParameters(NextRank.Parameters);
                    RefreshWidgetVisibility(NextRank, !string.IsNullOrEmpty(NextRank.Parameters.Text));
                }
            }
            else
            {
                // No next level (the research has just been mastered): the line goes, as on a
                // fresh open.
                RefreshWidgetVisibility(NextRank, false);
            }
        }

        /// <summary>
        /// Toggles the slot's GameObject in the layout rather than the content, so a hidden label
        /// keeps its instance and can be shown again.
        /// </summary>
        private void RefreshWidgetVisibility(SlotContent slot, bool isVisible)
        {
            _layoutInstance.GetSlot(slot.SlotId).gameObject.SetActive(isVisible);
        }

        private void RefreshData()
        {
            Description.Parameters.Text = Systems.Get<IAffixesHolder>().Affixes.Description.Format(Model.Characteristic.Name);

            // Only the first ability of each level counts; a missing level, null list or empty
            // list gives null.
            IQuantityItemWod current = Model.CurrentResearch != null && Model.CurrentResearch.Abilities != null && Model.CurrentResearch.Abilities.Count > 0
                ? Model.CurrentResearch.Abilities[0]
                : null;
            IQuantityItemWod next = Model.NextResearch != null && Model.NextResearch.Abilities != null && Model.NextResearch.Abilities.Count > 0
                ? Model.NextResearch.Abilities[0]
                : null;
            // If either ability is excluded, both rank lines become empty and the visibility
            // checks then hide them.
            bool isAbilityInList = IsAbilityInList(current) || IsAbilityInList(next);
            IQuantityItemWod abilityToUse = current ?? next;
            // One formatter serves both lines. It comes from the current ability, or from the next
            // one when there is no current one; with neither, there is no formatter and the stat
            // label is empty.
            StatFormatter formatter = abilityToUse != null ? _formattingHelper.GetStatFormatter(abilityToUse.Id) : null;
            CurrentRank.Parameters.Text =
                isAbilityInList
                    ? string.Empty
                    : GetAbilityText(current, AbilityCurrentNoneAffix, AbilityCurrentAffix, formatter);
            NextRank.Parameters.Text =
                isAbilityInList
                    ? string.Empty
                    : GetAbilityText(next, AbilityNextMasteredAffix, AbilityNextAffix, formatter);
        }

        /// <summary>
        /// With an ability, the format affix built around the lower-cased stat label is localized
        /// together with the quantity as formatted by the helper. Without one, only the empty affix
        /// is localized: AbilityCurrentNoneAffix or AbilityNextMasteredAffix, as RefreshData passes
        /// them.
        /// </summary>
        private string GetAbilityText(IQuantityItemWod ability, Affix emptyAffix, Affix formatAffix, StatFormatter statFormatter)
        {
            string statLocalizedLabel = statFormatter != null
                ? statFormatter.LocalizationLabel.ToLowerInvariant()
                : string.Empty;
            return ability != null
                ? _localizationSystem.Text(formatAffix.Format(statLocalizedLabel),
                                           _formattingHelper.Text(ability.Quantity, statFormatter, _section.Data))
                : _localizationSystem.Text(emptyAffix.Format(statLocalizedLabel));
        }
    }
}
/** @} */ // end of Research
