/*
 * Header widget for the open-recruitment screen that gives its symbol slot a fixed sprite id and
 * spawns the symbol and the title label together.
 */
using ElroRia.Millenium.UI.Widgets.Screens;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Scripts.Alliance.Widgets.OpenRecruitementScreen
{
    public class OpenRecruitmentScreenHeader : Widget<WidgetParameters>
    {
        #region Serialized Variables

        [SerializeField][SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent SelectedSymbol;

        [SerializeField][SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent TitelLabel;
        
        #endregion
        
        #region Widget Setup
        
        protected override IPromise InitializeData()
        {
            // Set in code, so it replaces any sprite id given to this slot's parameters in the
            // inspector.
            SelectedSymbol.Parameters.SpriteId = "durableAllianceSymbol001";

            // Both slots spawn in parallel, and the returned promise completes once both have
            // finished.
            return Promise.All(
                SpawnContentInLayout(SelectedSymbol, SelectedSymbol.Parameters),
                SpawnContentInLayout(TitelLabel, TitelLabel.Parameters)
                );
        }
        #endregion
    }
}
