/*
 * Shows an alliance vote count as a star, a glow and a number label, which are visible together
 * only when the count is above zero. InitializeData spawns the label in parallel with the glow and
 * the star, and the star spawns only after the glow. UpdateVoteValue then toggles visibility,
 * tints the star by hasVoted and writes the localized count.
 */
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Consumables.Widgets.Items
{
    public class ConsumableAllianceVote : Widget<StringParameters>
    {
        #region private serialize fields
        [SerializeField] 
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Description;
        [SerializeField] 
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Star;
        [SerializeField] 
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Glow;
        [SerializeField] private ColorReference _votedColor;
        [SerializeField] private ColorReference _unvotedColor;
        #endregion

        protected override IPromise InitializeData()
        {
            Description.Parameters.Text = Model.Text;

            return Promise.All(
                SpawnContentInLayout(Description, Description.Parameters),
                Promise.Sequence(
                    () => SpawnContentInLayout(Glow, Glow.Parameters),
                    () => SpawnContentInLayout(Star, Star.Parameters)
                )
            );
        }
        
        /// <summary>
        /// For an amount of 0 or below, all three parts are hidden and the colour and text are left
        /// as they were. For amount 3 with hasVoted true, the star may be recoloured with
        /// _votedColor and the label shows 3 in the localized number format.
        /// </summary>
        public void UpdateVoteValue(bool hasVoted, int amount)
        {
            Star.As<ImageWidget>().Visible = amount > 0;
            Glow.As<ImageWidget>().Visible = amount > 0;
            Description.As<LabelWidget>().Visible = amount > 0;

            if (amount > 0)
            {
                var colorReference = hasVoted ? _votedColor : _unvotedColor;
                if (colorReference != Star.Parameters.Color)
                {
                    Star.As<ImageWidget>().SetColor(hasVoted ? _votedColor : _unvotedColor);
                }
                
                SetVoteAmount(amount);
            }
        }

        /// <summary>
        /// Formats the count through the localization system's number formatting before writing it
        /// to the label.
        /// </summary>
        private void SetVoteAmount(int amount)
        {
            if (Description.Parameters.Text != amount.ToString())
            {
                Description.As<LabelWidget>().SetTextRaw(Systems.Get<LocalizationSystem>().Number(amount));
            }
        }
        
    }
}
