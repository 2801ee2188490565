/*
 * Builds the locked vault screen by spawning a title bar and a content widget into its layout,
 * alongside the base screen setup.
 */
using ElroRia.Millenium.UI.Widgets.Screens;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class LockedVaultScreen : ScreenWidget<ScreenParameters>
    {
        [SlotConstrain(typeof(ScreenTitleBar))]
        [SerializeField] protected StringSlotContent TitleBar;
        [SlotConstrain(typeof(LockedVaultScreenContent))]
        [SerializeField] protected SlotContent ScreenContent;

        protected override IPromise InitializeData()
        {
            // The base setup and both spawns are combined into the one returned promise, and the
            // content slot is given null parameters.
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(TitleBar, TitleBar.Parameters),
                SpawnContentInLayout(ScreenContent, null));
        }
    }
}
