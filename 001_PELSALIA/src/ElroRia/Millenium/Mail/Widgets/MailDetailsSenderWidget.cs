/*
 * Displays one text string from StringParameters. InitializeData sets the starting text, and
 * ApplyParameters replaces the model and the shown text in place.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
    public sealed class MailDetailsSenderWidget : Widget<StringParameters>
    {
        [SerializeField]
        private TextMoonshots Text = default;

        protected override IPromise InitializeData()
        {
            Text.SetText(Model.Text);
            return Promise.Resolved();
        }
        public override void ApplyParameters(StringParameters parameters)
        {
            base.ApplyParameters(parameters);
            Model = parameters;
            Text.SetText(parameters.Text);
        }
    }
}
