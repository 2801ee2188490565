/*
 * Title bar for the mail details screen with previous and next buttons. The button actions are
 * turned into PreviousMail and NextMail events for the owning screen. The write-only HasNext and
 * HasPrevious properties switch whether each button can be pressed.
 */
using ElroRia.Millenium.Mail.Parameters;
using ElroRia.Moonshots.Shared;
using System;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
    public class MailDetailsScreenTitleBar : ScreenTitleBarBase
    {
        [SerializeField]
        [SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent PreviousButton;
        [SerializeField]
        [SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent NextButton;

        public event Action PreviousMail;
        public event Action NextMail;

        protected override IPromise InitializeData()
        {
            PreviousButton.Parameters.Action = OnPreviousMail;
            NextButton.Parameters.Action = OnNextMail;
            return Promise.All(base.InitializeData(),
                SpawnContentInLayout(PreviousButton, PreviousButton.Parameters),
                SpawnContentInLayout(NextButton, NextButton.Parameters));
        }

        private void OnNextMail()
        {
            // The event is raised only when something has subscribed, so a click with no
            // subscribers does nothing.
            if (NextMail != null)
            {
                NextMail();
            }
        }

        private void OnPreviousMail()
        {
            if (PreviousMail != null)
            {
                PreviousMail();
            }
        }

        /// <summary>
        /// These are write-only, and setting one changes only the button's Interactable flag.
        /// </summary>
        public bool HasNext { set => NextButton.As<ExpandingButton>().Interactable = value; }

        public bool HasPrevious { set => PreviousButton.As<ExpandingButton>().Interactable = value; }
    }
}
