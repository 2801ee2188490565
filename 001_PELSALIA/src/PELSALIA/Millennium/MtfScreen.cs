/*
 * Defines a tabbed screen whose title comes from a localization key, and whose header is spawned
 * with the model's season type alongside the base initialization.
 */
using System.Linq;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public class MtfScreen : ScreenWithTabs<MtfScreenParameters>
    {
        [SerializeField, SlotConstrain(typeof(MtfScreenHeader))] protected SlotContent Header;

        public LocalizationKey TitleKey;

        public override string Title
        {
            get
            {
                return TitleKey.Text();
            }
        }

        /// <summary>
        /// Runs the base initialization and the header spawn in parallel.
        /// </summary>
        protected override IPromise InitializeData()
        {
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(Header, new MtfScreenHeaderParameters().SetType(Model.Type)));
        }
    }
}
