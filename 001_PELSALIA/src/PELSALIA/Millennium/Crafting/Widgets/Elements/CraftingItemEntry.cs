/*
 * Adds to the base item entry a switch between filled content for a real item and an empty-slot
 * view with a localized add-more label, chosen by whether ItemId is -1.
 */
using ElroRia.Millenium.Localization;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using PELSALIA.Millennium.Crafting.Widgets.Parameters;

namespace PELSALIA.Millennium.Crafting.Widgets.Elements
{
    public class CraftingItemEntry : CraftingItemBaseEntry<CraftingItemEntryParameters>
    {
        [SerializeField] protected GameObject FilledContent;
        [SerializeField] protected GameObject EmptyContent;
        [SerializeField] protected LocalizationKey _addMoreLocKey;
        
        [SerializeField] private StyledTextMeshProUgui _addMoreText;

        public override void ApplyParameters(CraftingItemEntryParameters parameters)
        {
            // The base call sets Model, which the lines below read.
            base.ApplyParameters(parameters);
            
            EmptyContent.SetActive(Model.ItemId == -1);
            FilledContent.SetActive(Model.ItemId != -1);
            _addMoreText.Text = Systems.Get<LocalizationSystem>().Text(_addMoreLocKey);
        }
    }
}
