using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// The hint bubble of a tutorial highlight: its text, at the position its parameters give.
    /// The highlight manager anchors it above or below the highlighted element.
    /// </summary>
    public class TutorialHint : Widget<TutorialHintParameters>
    {
        public enum HorizontalAlign
        {
            Left,
            Center,
            Right
        }

        public enum VerticalAlign
        {
            Top,
            Bottom
        }

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Text;

        protected override IPromise InitializeData()
        {
            transform.localPosition = Model.Position;
            Text.Parameters.LocId = Model.TextLocalizationKey;
            return SpawnContentInLayout(Text, Text.Parameters);
        }
    }
}
