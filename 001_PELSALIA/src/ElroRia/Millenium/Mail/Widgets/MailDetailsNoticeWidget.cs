/*
 * Shows a system notice mail's content. Sender and body slots are included only when the notice's
 * configuration lists that content type. The spawns run through Promise.Sequence, in order, sender
 * before body. When the widget is reused, ApplyParameters refreshes only the body text and leaves
 * the sender as first built.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Mail.Config;
using ElroRia.Millenium.Mail.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
    public sealed class MailDetailsNoticeWidget : MailDetailsContentWidget
    {
        [SerializeField, SlotConstrain(typeof(MailDetailsSenderWidget))] 
        private StringSlotContent NoticeSender;
        
        [SerializeField, SlotConstrain(typeof(MailDetailsBodyWidget))] 
        private StringSlotContent NoticeBody;
        
        private MailNoticeData _currentModel;

        protected override IPromise InitializeData()
        {
            // MailData must be a MailNoticeData here, or the cast throws.
            _currentModel = (MailNoticeData)Model.MailData;

            // The spawns are wrapped in functions so that each one starts only when the sequence
            // reaches it.
            var configurations = new List<Func<IPromise>>();

            var mailSystem = Systems.Get<MailSystem>();

            if (mailSystem.HasContentType(_currentModel.Configuration, MailContentType.Sender))
            {
                NoticeSender.Parameters.Text = mailSystem.GetSystemSenderName();
                configurations.Add(() => SpawnContentInLayout(NoticeSender, NoticeSender.Parameters));   
            }
            
            if (mailSystem.HasContentType(_currentModel.Configuration, MailContentType.BodyText))
            {
                NoticeBody.Parameters.Text = mailSystem.GetTextWithFormatting(_currentModel, MailContentType.BodyText);
                configurations.Add(() => SpawnContentInLayout(NoticeBody, NoticeBody.Parameters));   
            }
            
            // With neither content type configured, an already resolved promise is returned.
            if (configurations.Count > 0)
            {
                return Promise.Sequence(configurations);
            }

            return Promise.Resolved();
        }

        public override void ApplyParameters(MailDataParameters parameters)
        {
            base.ApplyParameters(parameters);
            _currentModel = (MailNoticeData)Model.MailData;

            var mailSystem = Systems.Get<MailSystem>();
            
            // Only the body is refreshed, by recomputing its text and applying it to the existing
            // body widget.
            NoticeBody.Parameters.Text = mailSystem.GetTextWithFormatting(_currentModel, MailContentType.BodyText);
            NoticeBody.As<MailDetailsBodyWidget>().ApplyParameters(NoticeBody.Parameters);
        }
    }
}
