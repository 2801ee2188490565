/*
 * Fills a dialog reporting a material fusion result from the model's started and result material
 * ids. The description combines the started material's name with quality and the result material's
 * quality name. The icon is tinted by the result quality's colour config and chosen by its
 * characteristic, and the name uses the result's id and quality. The three action buttons take
 * their callbacks straight from the model. Base initialization runs last, after all these values
 * are set.
 */
using PELSALIA.Millennium.Crafting.Metadata;
using PELSALIA.Millennium.Crafting.Widgets.Elements;
using PELSALIA.Millennium.Crafting.Widgets.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Systems = ElroRia.Moonshots.Shared.Systems;

// ReSharper disable once CheckNamespace
namespace PELSALIA.Millennium.Crafting.Widgets.Screens
{
    public class CraftingFusionResultDialog : DialogWidget<CraftingFusionResultDialogParameters>

    {
        [SerializeField] protected StyledTextMeshProUgui Text;


        [SerializeField] protected CraftingItemImage MaterialImage;
        [SerializeField] protected StyledTextMeshProUgui MaterialName;

        [SerializeField] private LocalizationKey _resultDescriptionKey;

        protected override IPromise InitializeData()
        {
            var craftingSystem = Systems.Get<CraftingSystem>();
            // Looked up once and reused for the quality name, colour, icon and name below.
            var resultMaterial = craftingSystem.GetMaterialById(Model.ResultMaterialId);

            Text.Text = Systems.Get<LocalizationSystem>().Text(_resultDescriptionKey,
                                                               craftingSystem.GetMaterialNameWithQualityById(
                                                                   Model.StartedMaterialId),
                                                               craftingSystem.GetQualityName(resultMaterial.Quality));

            MaterialImage.ApplyParameters(new CraftingItemImageParameters
            {
                Color = craftingSystem.GetQualityColorConfig(resultMaterial.Quality),
                Icon = craftingSystem.GetMaterialIconByCharacteristicId(resultMaterial.CharacteristicWodId)
            });
            MaterialName.Text = craftingSystem.GetMaterialName(resultMaterial.Id, resultMaterial.Quality);

            ActionBar.Parameters.Affirmative.Action = Model.Affirmative;
            ActionBar.Parameters.Negative.Action = Model.Negative;
            ActionBar.Parameters.Secondary.Action = Model.Secondary;

            return Promise.Sequence(() => base.InitializeData());
        }
    }
}
