/*
 * Shows one quality outcome's chance as a filled image in that quality's fill color, with a text
 * label, and shows SelectedBack while the entry is selected.
 */
using PELSALIA.Millennium.Crafting.Widgets.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium.Crafting.Widgets.Elements
{
    public class CraftingEquipmentBlueprintQualityChanceEntry : ListEntry<CraftingChanceEntryParameters>
    {
        [SerializeField] private ImageMoonshots Image;
        [SerializeField] private ImageMoonshots SelectedBack;
        [SerializeField] private StyledTextMeshProUgui Text;

        protected override IPromise InitializeData()
        {
            ApplyParameters(Model);
            return Promise.Resolved();
        }

        public override void ApplyParameters(CraftingChanceEntryParameters parameters)
        {
            base.ApplyParameters(parameters);

            Model = parameters;

            Image.color = Model.Color.Fill.Value;
            // The fill is Chance plus 0.05. For example, a Chance of 0.3 gives a fillAmount of
            // 0.35.
            Image.fillAmount = Model.Chance + 0.05f;
            Text.Text = Model.ChanceText;
        }
        
        /// <summary>
        /// Selection state comes from the base class; this override only mirrors it onto
        /// SelectedBack.
        /// </summary>
        protected override void UpdateState()
        {
            base.UpdateState();
            SelectedBack.Visible = IsSelected;
        }
    }
}
