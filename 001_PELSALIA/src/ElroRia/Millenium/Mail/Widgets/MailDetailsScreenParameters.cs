/*
 * Screen parameters for browsing mails: the full list, the selected mail and its index, and an
 * event raised when the selection moves. Set finds the index by looking the mail up in the list.
 * SelectedIndex clamps each assignment and updates SelectedMail. UpdateList swaps in a new list
 * and tries to keep the same mail selected.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
    [Serializable]
    public class MailDetailsScreenParameters : ScreenParameters
    {
        public Category Category                           => SelectedMail.MailCategory;
        public MailData SelectedMail;
        public List<MailData> AllMails;

        public event Action SelectedMailChanged;
        
        public MailDetailsScreenParameters Set(MailData selectedMailData, List<MailData> allMails)
        {
            SelectedMail = selectedMailData;
            AllMails = allMails;
            // IndexOf gives -1 when the mail is not in the list.
            _selectedIndex = AllMails.IndexOf(SelectedMail);
            
            return this;
        }

        private int _selectedIndex = -1;

        public int SelectedIndex
        {
            get => _selectedIndex;
            set
            {
                // Out-of-range values map to the nearest end: with 5 mails, -1 becomes 0 and 7
                // becomes 4.
                int newIndex = Mathf.Clamp(value, 0, AllMailCount - 1);
                // The same index with a mail still selected does nothing, so the event is not
                // raised. After UpdateList clears SelectedMail, the same index loads the mail
                // again.
                if (_selectedIndex == newIndex && SelectedMail != null)
                {
                    return;
                }
                
                _selectedIndex = newIndex;
                SelectedMail = AllMails[_selectedIndex];

                SelectedMailChanged?.Invoke();
            }
        }

        public int AllMailCount => AllMails.Count;
        public void UpdateList(List<MailData> mails)
        {
            AllMails = mails;
            if (AllMails.Contains(SelectedMail))
            {
                SelectedIndex = AllMails.IndexOf(SelectedMail);
            }
            else
            {
                SelectedMail = null;
                // SelectedMail is null here, so the decrement always selects a mail: if the mail
                // at index 3 of a 5-mail list is removed, index 2 is selected; at index 0 the
                // clamp keeps 0.
                SelectedIndex--;
            }
        }
    }
}
