/*
 * Member management dialog that, after base initialization, hides the action bar's secondary
 * button when the model has no secondary action.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class AllianceMembersManageDialog : DialogWidget<AllianceMembersManageDialogParameters>
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))] 
        protected LabelSlotContent Description;
        [SerializeField, SlotConstrain(typeof(ImageWidget))] 
        protected ImageSlotContent RankSymbol;

        public override void OnInitialized()
        {
            base.OnInitialized();
            // Each link is checked before touching the button, because the cast result or the
            // button may be null, and there may be no action bar spawned.
            var actionBar = ActionBar.As<DialogActionBar>();
            if (SpawnActionBar && actionBar != null && actionBar.SecondaryButton != null)
            {
                // Visibility follows the model on each initialization, so calling Set without a
                // secondary action hides the button.
                actionBar.SecondaryButton.Visible = Model.Secondary != null;
            }
        }
    }
}
