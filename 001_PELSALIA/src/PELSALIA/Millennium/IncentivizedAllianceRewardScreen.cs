/*
 * Screen listing rewards under a title bar and a section title, with affirmative and negative
 * buttons. InitializeData builds the list entries through the virtual CreateParametersForEntries,
 * wires the button actions, and hides the negative button when the model has no negative callback.
 * OnInitialized then applies the list spacing and any custom button labels. Both buttons close
 * this screen before running the model's callback, and the negative path also sends a CloseScreen
 * for the serialized screen reference. Subclasses can replace the entry builder and the button
 * handlers.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class IncentivizedAllianceRewardScreen : ScreenWidget<IncentivizedAllianceScreenParameters>
    {
        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(ScreenTitleBarBase))]
        protected StringSlotContent TitleBar;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(SectionTitle))]
        protected SectionTitleSlotContent SectionTitle;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(EmptyWidget))]
        protected SlotContent ListHeader;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent ScrollableContent;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent AffirmativeButton;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent NegativeButton;

        /// <summary>
        /// Its asset name is sent in a CloseScreen event when the negative button is pressed.
        /// </summary>
        [UnityEngine.SerializeField] 
        private AssetReference _incentivizedAllianceScreen;

        /// <summary>
        /// This is applied to the entry list in OnInitialized, once the list widget exists.
        /// </summary>
        [UnityEngine.SerializeField]
        protected int Spacing = 10;
        
        protected override IPromise InitializeData()
        {
            ScrollableContent.Parameters.EntriesParameters = CreateParametersForEntries();
            AffirmativeButton.Parameters.Action = OnAffirmativePressed;
            NegativeButton.Parameters.Action = OnNegativePressed;
            // The negative button is shown only when the model supplies an OnNegative callback.
            NegativeButton.Parameters.Visible = Model.OnNegative != null;
            
            // The title bar and the list spawn alongside a sequence that spawns the section title,
            // then the negative button, then the affirmative button.
            return Promise.All(SpawnContentInLayout(TitleBar, TitleBar.Parameters),
                               SpawnContentInLayout(ScrollableContent, ScrollableContent.Parameters),
                               
                               Promise.Sequence(() => SpawnContentInLayout(SectionTitle, SectionTitle.Parameters),
                                                () => SpawnContentInLayout(NegativeButton, NegativeButton.Parameters),
                                                () => SpawnContentInLayout(AffirmativeButton, AffirmativeButton.Parameters)));
        }

        protected virtual List<object> CreateParametersForEntries()
        {
            var res = new List<object>();

            // Model.Rewards must be set before initialization, since its Count is read here.
            for (var i = 0; i < Model.Rewards.Count; i++)
            {
                var reward = Model.Rewards[i];
                // For example, a reward with Quantity 1500 gets an entry holding both the raw 1500
                // and the text the localization system formats for it.
                var quantity = Systems.Get<LocalizationSystem>().Number(reward.Quantity);

                res.Add(new OneTimeRewardEntryParameters()
                        .Set(reward.Id, reward.Quantity, quantity));
            }

            return res;
        }

        public override void OnInitialized()
        {
            ScrollableContent.As<EntryList>().SetSpacing(Spacing);


            var title = NegativeButton.As<DefaultButtonWidget>();
            // A label is applied only when the button widget exists and the key tests true;
            // otherwise the button keeps its prefab text.
            if (title && Model.NegativeButtonKey)
            {
                title.SetText(Model.NegativeButtonKey);
            }

            var affirmativeButton = AffirmativeButton.As<DefaultButtonWidget>();
            if (affirmativeButton && Model.AffirmativeButtonKey)
            {
                affirmativeButton.SetText(Model.AffirmativeButtonKey);
            }

            // The base call comes last, after spacing and labels are set.
            base.OnInitialized();
        }

        protected virtual void OnAffirmativePressed()
        {
            // The screen closes before the callback runs, so the callback runs while the screen is
            // already closing.
            Close();

            if (Model.OnAffirmative != null)
            {
                Model.OnAffirmative();
            }
        }

        protected virtual void OnNegativePressed()
        {
            Close();

            // On top of closing itself, the screen sends a CloseScreen for the screen named by
            // _incentivizedAllianceScreen.
            EventsManager.SendEvent(new CloseScreen().Set(_incentivizedAllianceScreen.AssetName));
            
            if (Model.OnNegative != null)
            {
                Model.OnNegative();
            }
        }
    }
}
