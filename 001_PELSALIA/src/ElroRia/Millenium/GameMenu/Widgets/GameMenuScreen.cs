namespace ElroRia.Millenium.GameMenu.Widgets
{
    using System.Collections.Generic;
    using PELSALIA.Millennium;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;

    /// <summary>
    /// The game menu opened from the HUD footer: each category's title followed by its buttons;
    /// a pressed button runs its own action (a locked one only logs).
    /// </summary>
    public class GameMenuScreen : ScreenWidget<ScreenParameters>
    {
        [SerializeField]
        protected List<GameMenuCategorySerializable> Categories = new List<GameMenuCategorySerializable>();

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent CategoryTitle;

        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent MenuButton;

        protected override IPromise InitializeData()
        {
            // The title and button slots are templates: each category and button gets its own copy.
            var entries = new List<SlotContent>();
            var parameters = new List<object>();
            foreach (GameMenuCategorySerializable category in Categories)
            {
                entries.Add(new SlotContent { SlotId = CategoryTitle.SlotId, Content = CategoryTitle.Content });
                parameters.Add(new LabelParameters { LocId = category.TitleKey, LocalizedText = category.TitleKey == null ? Systems.Get<LocalizationSystem>().Text(category.TitleId) : null, TextStyle = CategoryTitle.Parameters.TextStyle });
                foreach (GameMenuButtonSerializable button in category.ButtonModels)
                {
                    DefaultButtonParameters buttonParameters = MenuButton.Parameters.Clone();
                    buttonParameters.LocId = null;
                    buttonParameters.LocalizedText = button.GetTitleId();
                    buttonParameters.Icon = button.GetIconSprite();
                    buttonParameters.Action = button.DoAction;
                    entries.Add(new SlotContent { SlotId = MenuButton.SlotId, Content = MenuButton.Content });
                    parameters.Add(buttonParameters);
                }
            }
            return Promise.All(base.InitializeData(), SpawnContentInLayout(entries, parameters));
        }
    }
}
