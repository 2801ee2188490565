/*
 * Widget that builds a mail details list from an optional left header label, an optional right
 * header label and an entry list. InitializeData copies the entry prefab and entry parameters into
 * the list slot, spawns only the parts that are enabled or non-empty, and returns a promise that
 * joins those spawns. OnInitialized then sets the right header's text on the spawned label.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Mail.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
    public class MailDetailsListWithHeaderWidget : Widget<MailDetailsListParameters>
    {
        [SerializeField,
         SlotConstrain(typeof(LabelWidget))
        ] protected LabelSlotContent Amount;
        
        [SerializeField,
         SlotConstrain(typeof(LabelWidget))
        ] protected LabelSlotContent Loot;
        
        [SerializeField,
         SlotConstrain(typeof(EntryList))
        ] protected EntryListSlotContent EntryList;

        protected override IPromise InitializeData()
        {
            EntryList.Parameters.EntryPrefab = Model.EntryPrefab;
            EntryList.Parameters.EntriesParameters = Model.ListParameters;

            var redWardsPromise = new List<IPromise>();

            if (Model.IsLeftHeaderShown)
            {
                Loot.Parameters.RichText = Model.IsLeftHeaderRichText;
                // A localization key takes precedence; otherwise LocId is cleared so that the
                // plain text is shown instead of any key already set on the slot's parameters.
                if (Model.HeaderLeftTextLocKey != null) 
                    Loot.Parameters.LocId = Model.HeaderLeftTextLocKey;
                else
                {
                    Loot.Parameters.LocId = null;
                    Loot.Parameters.Text  = Model.HeaderLeftText;
                }

                redWardsPromise.Add(SpawnContentInLayout(Loot, Loot.Parameters));
            }
            
            if (Model.IsRightHeaderShown)
            {
                redWardsPromise.Add(SpawnContentInLayout(Amount, Amount.Parameters));
            }

            // A null or empty entry list leaves the list slot unspawned.
            if (EntryList.Parameters.EntriesParameters is List<object> o && o.Count > 0)
            {
                redWardsPromise.Add(SpawnContentInLayout(EntryList, EntryList.Parameters));
            }
           
            return Promise.All(redWardsPromise);
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            if (Model.IsRightHeaderShown)
            {
                // Plain text takes precedence over the localization key; when both are null or
                // empty, the label keeps the text from its slot parameters.
                if (!string.IsNullOrEmpty(Model.HeaderRightText))
                {
                    Amount.As<LabelWidget>().SetText(Model.HeaderRightText);
                }
                else if (Model.HeaderRightTextLocKey != null)
                {
                    Amount.As<LabelWidget>().SetText(Model.HeaderRightTextLocKey.Text());
                }
            }
        }
    }
}
