/*
 * Adds a right-aligned label to the section title widget, filled from the parameters' RightText
 * when the widget initializes.
 */
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Title widget with left aligned title and right aligned text
    /// </summary>
    public class SectionTitleWithRightText : SectionTitleBase<SectionTitleWithRightTextParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent RightText;

        protected override IPromise InitializeData()
        {
            RightText.Parameters.Text = Model.RightText;
            return Promise.All(base.InitializeData(), SpawnContentInLayout(RightText, RightText.Parameters));
        }

        /// <summary>
        /// Write-only: sets the spawned label's text directly and leaves Model.RightText unchanged,
        /// so the model keeps its old value.
        /// </summary>
        public string TextRight { set { RightText.As<LabelWidget>().SetText(value); } } 
    }
    /// <summary>
    /// Section title parameters
    /// </summary>
    public class SectionTitleWithRightTextParameters : SectionTitleParameters
    {
        public string RightText;

        /// <summary>
        /// Mirrors SectionTitleWithButtonParameters, storing rightText in place of a click action.
        /// </summary>
        public SectionTitleWithRightTextParameters(string text, string rightText, string spriteId = "") : base(text, spriteId)
        {
            RightText = rightText;
            SpriteId = spriteId;
        }

        public SectionTitleWithRightTextParameters() { }
    }
}
