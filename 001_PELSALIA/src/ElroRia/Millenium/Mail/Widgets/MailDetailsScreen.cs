/*
 * Shows one mail chosen from a model that holds a list of mails, a category, a selected index and
 * a count. InitializeData fills the slot parameters from Model.SelectedMail, wires the button
 * actions, asks for the mail to be marked read, and spawns every slot together. The title bar's
 * next and previous events only change Model.SelectedIndex, and the model's SelectedMailChanged
 * event then refreshes the title, header, content, buttons and read state. Mail updates for this
 * screen's category replace the model's list, or close the screen when that list is empty.
 */
using ElroRia.Millenium.Mail.Config;
using ElroRia.Millenium.Mail.Events;
using ElroRia.Millenium.Mail.Parameters;
using ElroRia.Moonshots.Shared;
using System;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
    public class MailDetailsScreen : ScreenWidget<MailDetailsScreenParameters>
    {
        [SerializeField][SlotConstrain(typeof(MailDetailsScreenTitleBar))] protected StringSlotContent TitleBar;
        [SerializeField]
        [SlotConstrain(typeof(MailSubjectWidget))]
        protected MailDataSlotContent Header;
        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent DeleteAction;
        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent GoToEvent;
        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent Reply;
        [SerializeField]
        [SlotConstrain(typeof(Widget))]
        protected MailDataSlotContent Content;
        [SerializeField]
        private MailContentWidgetConfig _widgetConfig = default;
        [SerializeField]
        private AssetReference _replyScreenReference = default;
        protected override IPromise InitializeData()
        {
            Header.Parameters.MailData = Model.SelectedMail;
            Content.Parameters.MailData = Model.SelectedMail;
            // The detail widget is picked from config by the mail's ContentCategory, so mails of
            // different categories can show different content widgets.
            Content.Content = _widgetConfig.GetDetailsWidgetByCategory(Model.SelectedMail.ContentCategory);
            DeleteAction.Parameters.Action = OnDeleteMail;
            GoToEvent.Parameters.Action = OnGoToEvent;
            Reply.Parameters.Action = OnReply;
            // This runs before spawning and sends a request only for an unread mail.
            ReadSelectedMail();
            // The slots spawn in parallel, and the returned promise settles once base
            // initialization and all six spawns have finished.
            return Promise.All(base.InitializeData(),
                SpawnContentInLayout(TitleBar, TitleBar.Parameters),
                SpawnContentInLayout(Header, Header.Parameters),
                SpawnContentInLayout(Content, Content.Parameters),
                SpawnContentInLayout(DeleteAction, DeleteAction.Parameters),
                SpawnContentInLayout(GoToEvent, GoToEvent.Parameters),
                SpawnContentInLayout(Reply, Reply.Parameters));
        }

        private void OnReply()
        {
            // Opens the compose screen by its asset name and passes the selected mail to it as the
            // mail being replied to.
            EventsManager.SendEvent(new OpenScreen()
                .Set(_replyScreenReference.AssetName, new MailComposeScreenParameters()
                    .Set(Model.SelectedMail), -1));
        }

        private void OnGoToEvent()
        {
            // A mail without a GoToEventAction does nothing here, and its GoToEvent button is also
            // hidden in OnInitialized and OnSelectedMailChanged.
            if (Model.SelectedMail.GoToEventAction != null)
            {
                Model.SelectedMail.GoToEventAction(Model.SelectedMail);
            }
        }

        private void ReadSelectedMail()
        {
            if (!Model.SelectedMail.IsRead)
            {
                // The request carries a one-item id list together with the model's category.
                EventsManager.SendEvent(new ReadMailRequestEvent()
                    .Set(new System.Collections.Generic.List<string>
                    {
                        Model.SelectedMail.MailId
                    }, Model.Category));
            }
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners().Add<MailsUpdatedEvent>(OnMailsUpdated);
            // Model can be null when listeners are added, so the model event is subscribed only
            // when a model exists, and RemoveListeners applies the same guard.
            if (Model != null)
            {
                Model.SelectedMailChanged += OnSelectedMailChanged;
            }
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            // This clears every listener added through Listeners() on this widget, including the
            // MailsUpdatedEvent handler.
            this.Listeners().RemoveAll();
            if (Model != null)
            {
                Model.SelectedMailChanged -= OnSelectedMailChanged;
            }
        }

        private void OnMailsUpdated(MailsUpdatedEvent mailsUpdatedEvent)
        {
            // Updates for other mail categories are ignored.
            if (mailsUpdatedEvent.MailCategory == Model.Category)
            {
                if (mailsUpdatedEvent.Mails.Count == 0)
                {
                    // An empty list leaves no mail to show, so the active screen is closed instead
                    // of updating the model.
                    EventsManager.SendEvent<CloseActiveScreen>(null);
                }
                else
                {
                    Model.UpdateList(mailsUpdatedEvent.Mails);
                }
            }
        }

        private void OnDeleteMail()
        {
            EventsManager.SendEvent(new DeleteMailRequestEvent().Set(new System.Collections.Generic.List<string>
            {
                Model.SelectedMail.MailId
            }, Model.Category));
        }

        private void OnSelectedMailChanged()
        {
            // UpdateHeader runs before UpdateContent, so Header.Parameters already holds the newly
            // selected mail when UpdateContent reuses it.
            UpdateTitle();
            UpdateHeader();
            UpdateContent();
            UpdateBarButtons();
            GoToEvent.As<DefaultButtonWidget>().Visible = Model.SelectedMail.GoToEventAction != null;
            Reply.As<DefaultButtonWidget>().Visible = Model.SelectedMail.CanReplyToMail;
            ReadSelectedMail();
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // These handlers are attached here and detached in Dispose, so each subscription has a
            // matching removal.
            TitleBar.As<MailDetailsScreenTitleBar>().NextMail += OnNextMail;
            TitleBar.As<MailDetailsScreenTitleBar>().PreviousMail += OnPreviousMail;
            UpdateTitle();
            UpdateBarButtons();
            GoToEvent.As<DefaultButtonWidget>().Visible = Model.SelectedMail.GoToEventAction != null;
            Reply.As<DefaultButtonWidget>().Visible = Model.SelectedMail.CanReplyToMail;
        }

        public override void Dispose()
        {
            TitleBar.As<MailDetailsScreenTitleBar>().NextMail -= OnNextMail;
            TitleBar.As<MailDetailsScreenTitleBar>().PreviousMail -= OnPreviousMail;
            base.Dispose();
        }

        private void OnNextMail()
        {
            // Nothing here checks bounds; the index stays in range only because UpdateBarButtons
            // disables the next and previous buttons at the ends.
            Model.SelectedIndex++;
        }

        private void OnPreviousMail()
        {
            Model.SelectedIndex--;
        }

        /// <summary>
        /// The position is shown 1-based, so index 0 of 5 mails is shown as 1 of 5.
        /// </summary>
        private void UpdateTitle() => TitleBar.As<MailDetailsScreenTitleBar>().SetTitle(TitleBar.Parameters.LocKey, Model.SelectedIndex + 1, Model.AllMailCount);

        private void UpdateHeader()
        {
            Header.Parameters.MailData = Model.SelectedMail;
            Header.As<MailSubjectWidget>().ApplyParameters(Header.Parameters);
        }

        private void UpdateContent()
        {
            // Content is refreshed only after its parameters have received mail data during
            // InitializeData.
            if (Content.Parameters.MailData != null)
            {
                Widget newWidget = _widgetConfig.GetDetailsWidgetByCategory(Model.SelectedMail.ContentCategory);
                Content.Parameters.MailData = Model.SelectedMail;
                // When the category needs a different widget, the old spawned content is disposed
                // and the new one is spawned without waiting on the returned promise; otherwise
                // the existing widget gets the new parameters.
                if (Content.Content != newWidget)
                {
                    if (Content.As<Widget>() != null)
                    {
                        Content.Dispose();
                    }
                    Content.Content = newWidget;
                    SpawnContentInLayout(Content, Content.Parameters);
                }
                else
                {
                    Content.As<MailDetailsContentWidget>().ApplyParameters(Header.Parameters);
                }
            }
        }

        private void UpdateBarButtons()
        {
            // With 5 mails, index 4 turns next off and index 0 turns previous off, and any index
            // in between leaves both on.
            TitleBar.As<MailDetailsScreenTitleBar>().HasNext = Model.SelectedIndex != Model.AllMailCount - 1;
            TitleBar.As<MailDetailsScreenTitleBar>().HasPrevious = Model.SelectedIndex > 0;
        }
    }
}
