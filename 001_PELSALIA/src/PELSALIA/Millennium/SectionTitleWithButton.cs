/*
 * Adds a right-aligned expanding button to the section title widget. The button's action comes
 * from the parameters' OnTitleClicked and is wired before the button is spawned alongside the base
 * content.
 */
using UnityEngine;
using ElroRia.Moonshots.Shared;
using System;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Title widget with left aligned title and right aligned button
    /// </summary>
    public class SectionTitleWithButton : SectionTitleBase<SectionTitleWithButtonParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent Button;

        protected override IPromise InitializeData()
        {
            Button.Parameters.Action = Model.OnTitleClicked;
            return Promise.All(base.InitializeData(), SpawnContentInLayout(Button, Button.Parameters));
        }
    }
    /// <summary>
    /// Section title parameters
    /// </summary>
    public class SectionTitleWithButtonParameters : SectionTitleParameters
    {
        public Action OnTitleClicked;

        /// <summary>
        /// SpriteId is passed to the base constructor and then assigned again here; the
        /// parameterless constructor leaves OnTitleClicked null.
        /// </summary>
        public SectionTitleWithButtonParameters(string text, Action onTitleClicked, string spriteId = "") : base(text, spriteId)
        {
            OnTitleClicked = onTitleClicked;
            SpriteId = spriteId;
        }

        public SectionTitleWithButtonParameters() { }
    }
}
