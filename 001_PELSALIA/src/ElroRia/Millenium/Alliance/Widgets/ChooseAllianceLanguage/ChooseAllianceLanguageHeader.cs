/*
 * Shows a selected alliance language as an icon and a label, but fills both with fixed values
 * rather than any chosen language. It spawns the two slots in parallel and completes when both
 * have finished.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets.ChooseAllianceLanguage
{
    public class ChooseAllianceLanguageHeader : Widget<WidgetParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))] protected ImageSlotContent SelectedLanguageImage;
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent SelectedLanguageLabel;

        protected override IPromise InitializeData()
        {
            // Mock data
            SelectedLanguageImage.Parameters.SpriteId = "exclamation_point";
            SelectedLanguageLabel.Parameters.Text = "lang";

            return Promise.All(
                SpawnContentInLayout(SelectedLanguageImage, SelectedLanguageImage.Parameters),
                SpawnContentInLayout(SelectedLanguageLabel, SelectedLanguageLabel.Parameters));
        }
    }
}
