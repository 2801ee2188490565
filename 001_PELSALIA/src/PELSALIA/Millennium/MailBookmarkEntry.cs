/*
 * Adds a selection checkbox to a bookmark entry. Toggling it reports the bookmark and its new
 * state through the model's OnSelect callback, and each data change sets the checkbox from the
 * model's IsSelected.
 */
using ElroRia.Millenium.Mail;
using ElroRia.Moonshots.Shared;
using MoonshotsShared.UI.Widgets.CheckBox;

namespace PELSALIA.Millennium
{
    public sealed class MailBookmarkEntry : BookmarkEntryBase
    {
        [UnityEngine.SerializeField][SlotConstrain(typeof(SimpleCheckBoxWidget))]
        private CheckBoxSlotContent Select;

        protected override IPromise InitializeData()
        {
            Select.Parameters.OnStateChanged = OnSelect;

            return Promise.All(
                base.InitializeData()
                , SpawnContentInLayout(Select, Select.Parameters));
        }

        private void OnSelect(bool state)
        {
            // OnSelect is optional; without it, toggling does nothing.
            if (Model.OnSelect != null)
            {
                Model.OnSelect(Model.Bookmark, state);
            }
        }

        protected override IPromise OnDataChanged()
        {
            Select.As<CheckBoxWidget>().SetState(Model.IsSelected);

            return base.OnDataChanged();
        }
    }
}
