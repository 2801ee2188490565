/*
 * Shows one label whose text comes from the StringParameters model when it spawns.
 * SetLocalizedText later writes replacement text straight to the spawned label widget.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Quest.Widgets
{
    public class QuestDetailsSubTitle : Widget<StringParameters>
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Title;

        protected override IPromise InitializeData()
        {
            Title.Parameters.LocalizedText = Model.Text;
            return SpawnContentInLayout(Title, Title.Parameters);
        }


        public void SetLocalizedText(string localizedText)
        {
            Title.As<LabelWidget>().SetTextRaw(localizedText);
        }
    }
}
