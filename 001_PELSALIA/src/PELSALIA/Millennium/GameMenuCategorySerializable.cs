/*
 * Menu category asset: a title given as id or localization key, plus its button assets.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class GameMenuCategorySerializable : UnityEngine.ScriptableObject, IWidgetModel
    {
        public string TitleId;
        public LocalizationKey TitleKey;
        public List<GameMenuButtonSerializable> ButtonModels;
    }
}
