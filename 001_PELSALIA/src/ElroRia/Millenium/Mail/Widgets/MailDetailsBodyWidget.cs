/*
 * Widget that shows a mail body's text with rich text enabled. InitializeData applies the current
 * Model again, and ApplyParameters stores the parameters, sets the text and makes the text a
 * raycast target. RemoveListeners turns raycasting off before the base teardown runs.
 */
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
    public sealed class MailDetailsBodyWidget : Widget<StringParameters>
    {
        [SerializeField] private StyledTextMeshProUgui Text;
       
        protected override IPromise InitializeData()
        {
            ApplyParameters(Model);
            
            return Promise.Resolved();
        }

        public override void ApplyParameters(StringParameters parameters)
        {
            base.ApplyParameters(parameters);

            Model = parameters;
            Text.SupportRichText = true;
            Text.SetText(parameters.Text);
            Text.IsRaycastTarget = true;
        }

        protected override void RemoveListeners()
        {
            Text.IsRaycastTarget = false;
            base.RemoveListeners();
        }
    }
}
