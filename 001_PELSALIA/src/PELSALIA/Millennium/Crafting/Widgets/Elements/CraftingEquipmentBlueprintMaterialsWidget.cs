/*
 * Lays out a title, a close button and a grid of material entries, and passes closing on to the
 * Model's Close callback. InitializeData wires the button action and the grid's entries, then
 * spawns the three slots through Promise.Sequence. ApplyParameters later refreshes the title text
 * and grid data through the spawned widgets and can restore a selected index.
 */
using PELSALIA.Millennium.Crafting.Widgets.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.Crafting.Widgets.Elements
{
    public class
        CraftingEquipmentBlueprintMaterialsWidget : Widget<CraftingEquipmentBlueprintMaterialsWidgetParameters>
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent Title;

        [SerializeField, SlotConstrain(typeof(ExpandingButton))]
        private ExpandingButtonSlotContent CloseBtn;

        [SerializeField, SlotConstrain(typeof(EntryGrid))]
        private EntryGridSlotContent Materials;


        protected override IPromise InitializeData()
        {
            // The action is set before spawning, so the spawned button is created already carrying
            // it.
            CloseBtn.Parameters.Action = OnCloseWithSelection;
            Materials.Parameters.EntriesParameters = Model.Materials;

            return Promise.Sequence
            (
                () => SpawnContentInLayout(Title, Title.Parameters),
                () => SpawnContentInLayout(CloseBtn, CloseBtn.Parameters),
                () => SpawnContentInLayout(Materials, Materials.Parameters)
            );
        }

        /// <summary>
        /// A null Close callback makes the button do nothing.
        /// </summary>
        private void OnCloseWithSelection()
        {
            if (Model.Close != null)
            {
                Model.Close();
            }
        }

        public override void ApplyParameters(CraftingEquipmentBlueprintMaterialsWidgetParameters parameters)
        {
            base.ApplyParameters(parameters);
            Model = parameters;

            Title.As<LabelWidget>().SetText(Model.TitleText);
            Materials.Parameters.EntriesParameters = Model.Materials;
            // The grid gets the new entry list before any selection is applied, so the index below
            // refers to the new entries.
            Materials.As<EntryGrid>().UpdateData(Materials.Parameters);

            // -1 means no selection to restore, so the grid keeps whatever selection state
            // UpdateData left.
            if (Model.SelectedInList != -1)
            {
                Materials.As<EntryGrid>().Select(Model.SelectedInList);
            }
        }
    }
}
