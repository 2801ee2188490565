/*
 * Shows the GDPR notice with links to the terms and to the privacy policy, and reports acceptance
 * with an AcceptGDPREvent.
 */
using PELSALIA.Millennium.TextLink;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class PlayerGDPRDialog : DialogWidget<DialogParameters>
    {
        [SlotConstrain(typeof(LabelWidget))] [SerializeField]
        protected LabelSlotContent GdprText;

        [SerializeField] private LocalizationKey _termsLocKey;
        [SerializeField] private LocalizationKey _privacyLocKey;
        [SerializeField] private LocalizationKey _gdprLocKey;

        protected override IPromise InitializeData()
        {
            // Rich text and raycast targeting are enabled so the link markup from TextLinkSystem
            // can render and receive taps; the GDPR key's text is formatted with the terms link
            // first and the privacy link second.
            GdprText.Parameters.RichText = true;
            GdprText.Parameters.IsRaycastTarget = true;
            GdprText.Parameters.Text = _gdprLocKey.Text(
                Systems.Get<TextLinkSystem>().CreateTextLink(UrlLinkType.TermsAndCondition, _termsLocKey),
                Systems.Get<TextLinkSystem>().CreateTextLink(UrlLinkType.Privacy, _privacyLocKey));

            return base.InitializeData()
                .ThenSequence(
                    () => SpawnContentInLayout(this.GdprText, GdprText.Parameters));
        }

        protected override void OnAffirmative()
        {
            EventsManager.SendEvent<AcceptGDPREvent>(null);
            Close();
        }
    }
}
