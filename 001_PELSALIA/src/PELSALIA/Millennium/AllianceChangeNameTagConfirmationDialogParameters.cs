/*
 * Parameters for the rename dialog, adding the proposed name and tag to the consumable flag and
 * price from its base.
 */
using System;

namespace PELSALIA.Millennium
{
    public class AllianceChangeNameTagConfirmationDialogParameters : AllianceConsumableConfirmationDialogParameters
    {
        public string NewName { get; private set; }
        public string NewTag { get; private set; }
        
        /// <summary>
        /// Either new value may be null or empty, and the dialog then shows the alliance's current
        /// value in its place.
        /// </summary>
        public AllianceChangeNameTagConfirmationDialogParameters(string newName, string newTag, Action affirmative, Action negative = null, bool hasConsumable = false, int consumablePrice = 0) : base(affirmative, negative, hasConsumable, consumablePrice)
        {
            HasConsumable = hasConsumable;
            ConsumablePrice = consumablePrice;
            NewName = newName;
            NewTag = newTag;
        }
        
        /// <summary>
        /// The placeholder strings are non-empty, so the dialog shows them rather than the current
        /// name and tag.
        /// </summary>
        public AllianceChangeNameTagConfirmationDialogParameters()
        {
            Affirmative = delegate { };
            Secondary = delegate { };
            Negative = delegate { };
            HasConsumable = false;
            ConsumablePrice = 0;
            NewName = "NewName";
            NewTag = "NewTag";
        }
    }
}
