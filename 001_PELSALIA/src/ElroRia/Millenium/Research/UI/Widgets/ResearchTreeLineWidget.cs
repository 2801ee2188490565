using ElroRia.Millenium.Research.Events;
using ElroRia.Millenium.SkillTree;
using ElroRia.Moonshots.Shared;
using Assets.ElroRia.Millenium.Scripts.SkillTree;

/// <summary>
/// @ingroup Research
/// @{
/// </summary>

/// <summary>
/// Class that manages the visuals of a connections between research nodes.
/// </summary>
namespace ElroRia.Millenium.Research.UI.Widgets
{
    public class ResearchTreeLineWidget : SkillTreeLineWidget
    {
        protected override SkillTreeLineState GetLineState()
        {
            // The line state depends on the leaf it unlocks and its own id.
            return Systems.Get<ResearchSystem>().GetResearchLineState(_line.UnlockLeafId, _line.LineId);
        }

        private void OnResearchUpdatedEvent(ResearchUpdatedEvent eventData)
        {
            // We got a new research. Reevaluate lines.
            RefreshLineState(Systems.Get<ResearchSystem>().GetResearchLineState(_line.UnlockLeafId, _line.LineId));
        }

        protected override void AddListeners()
        {
            this.Listeners().Add<ResearchUpdatedEvent>(OnResearchUpdatedEvent);
            base.AddListeners();
        }

        /// <summary>
        /// RemoveAll drops every listener this widget registered, including any added by the base
        /// class, before the base cleanup runs.
        /// </summary>
        protected override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
            base.RemoveListeners();
        }
    }
}
/** @} */ // end of Research
