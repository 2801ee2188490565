/*
 * Parameters for the member management dialog. They hold gift and message actions, a localized
 * description and a sprite id beside the standard dialog actions.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class AllianceMembersManageDialogParameters : DialogParameters
    {
        public AllianceMembersManageDialogParameters()
        {
            
        }

        public Action Gift { get; set; }
        public Action Message { get; set; }
        public string LocalizedDescriptionText { get; set; }
        public string SpriteId { get; set; }

        /// <summary>
        /// Overwrites every field in one call, so any omitted optional action becomes null, and a
        /// null secondary hides the dialog's secondary button. Returns the same instance for
        /// chaining.
        /// </summary>
        public AllianceMembersManageDialogParameters Set(Action affirmative, string descriptionText, string spriteId, Action negative = null, Action secondary = null, Action gift = null, Action message = null)
        {
            Affirmative = affirmative;
            Secondary = secondary;
            Negative = negative;
            Gift = gift;
            Message = message;
            LocalizedDescriptionText = descriptionText;
            SpriteId = spriteId;
            return this;
        }
    }
}
