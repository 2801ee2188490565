/*
 * Mail inbox screen: category tabs, the mail list for the selected category, an unread counter, a
 * select-all checkbox, and read and delete buttons that act on the selected mails. The selection
 * is kept as mail ids in _selected, and entry parameters are rebuilt from it whenever the list
 * data changes, so checks survive refreshes. Read, delete, open and unselect actions go out as
 * events carrying the ids and the current category. Results return through MailsUpdatedEvent and
 * MailsReadUpdateEvent, which refresh the list and counter only for the shown category. After each
 * change, UpdateButtons and UpdateSelectAll bring the buttons and checkbox back in step with the
 * selection.
 */
namespace ElroRia.Millenium.Mail.Widgets
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Moonshots.Shared;
    using PELSALIA.Millennium;
    using Parameters;
    using Events;
    using Millenium.UI.Widgets.Banners;
    using global::MoonshotsShared.UI.Widgets.CheckBox;

    public sealed class MailsScreen : ScreenWidget<ScreenParameters>
    {
        /// <summary>
        /// One tab of the category bar; the serialized _tabsData list sets the tab order, and each
        /// entry supplies a category and a title key.
        /// </summary>
        [Serializable]
        public class MailDetailScreenData
        {
            public Com.Elroria.Millennium.Protobuf.Mail.Category Category;
            public LocalizationKey Title;
        }

        [SlotConstrain(typeof(MailScreenTitleBar))]
        [SerializeField]
        private StringSlotContent TitleBar;
        [SlotConstrain(typeof(Banner))]
        [SerializeField]
        private BannerSlotContent Banner;
        [SlotConstrain(typeof(EntryList))]
        [SerializeField]
        private EntryListSlotContent MailCategoryList;
        [SlotConstrain(typeof(DynamicEntryList))]
        [SerializeField]
        private DynamicEntryListSlotContent MailList;
        [SlotConstrain(typeof(LabelWidget))]
        [SerializeField]
        private LabelSlotContent UnreadMails;
        [SlotConstrain(typeof(CheckBoxWidget))]
        [SerializeField]
        private CheckBoxSlotContent SelectAll;
        [SlotConstrain(typeof(DefaultButtonWidget))]
        [SerializeField]
        private DefaultButtonSlotContent ReadAction;
        [SlotConstrain(typeof(DefaultButtonWidget))]
        [SerializeField]
        private DefaultButtonSlotContent DeleteAction;
        [SlotConstrain(typeof(ImageWidget))]
        [SerializeField]
        private ImageSlotContent Background;
        [SerializeField] 
        private List<MailDetailScreenData> _tabsData;
        [SerializeField]
        private AssetReference _detailsScreenReference;
        [SerializeField]
        private AssetReference _composeMailScreenReference;
        [SerializeField] 
        private LocalizationKey _composeLocKey;

        private MailSystem _mailSystem;
        private DefaultButtonWidget _composeBtn;
        /// <summary>
        /// Stays -1 until InitializeData sets it; SelectedCategory casts it to the protobuf
        /// Category enum.
        /// </summary>
        private int _selectedCategoryId = -1;
        /// <summary>
        /// Ids of checked mails in the current category; it is emptied through ClearSelection
        /// before the category changes.
        /// </summary>
        private List<string> _selected = new List<string>();

        private Com.Elroria.Millennium.Protobuf.Mail.Category SelectedCategory => (Com.Elroria.Millennium.Protobuf.Mail.Category)_selectedCategoryId;

        protected override IPromise InitializeData()
        {
            _mailSystem = Systems.Get<MailSystem>();
            
            // The out parameters write straight into the category list's slot parameters.
            GetCategoriesParameters(out MailCategoryList.Parameters.EntriesParameters, out MailCategoryList.Parameters.EntriesIds);

            // Battle is selected here, and index 0 is highlighted below; the two agree only if the
            // first entry of _tabsData is Battle.
            _selectedCategoryId = (int)Com.Elroria.Millennium.Protobuf.Mail.Category.Battle;
            MailCategoryList.Parameters.SelectedIndex = 0;

            MailList.Parameters.EntriesParameters = GetListParameters(_mailSystem.GetMailsByType(SelectedCategory));

            ReadAction.Parameters.Action = OnReadMails;
            DeleteAction.Parameters.Action = OnDeleteMails;

            // Both buttons start disabled; later state comes from UpdateButtons through
            // Interactable.
            ReadAction.Parameters.Enabled = false;
            DeleteAction.Parameters.Enabled = false;

            SelectAll.Parameters.OnStateChanged = OnSelectAllStateChanged;

            return Promise.All(base.InitializeData(),
                SpawnContentInLayout(TitleBar, TitleBar.Parameters),
                SpawnContentInLayout(MailCategoryList, MailCategoryList.Parameters),
                SpawnContentInLayout(MailList, MailList.Parameters),
                SpawnContentInLayout(Banner, Banner.Parameters),
                SpawnContentInLayout(UnreadMails, UnreadMails.Parameters),
                SpawnContentInLayout(SelectAll, SelectAll.Parameters),
                SpawnContentInLayout(ReadAction, ReadAction.Parameters),
                SpawnContentInLayout(Background, Background.Parameters),
                SpawnContentInLayout(DeleteAction, DeleteAction.Parameters));
        }

        private void OnComposeMail()
        {
            EventsManager.SendEvent(new OpenScreen().Set(_composeMailScreenReference.AssetName));
        }

        private void GetCategoriesParameters(out List<object> itemParameters, out List<int> itemIds)
        {
            itemParameters = new List<object>();
            itemIds = new List<int>();

            var affixes = Systems.Get<IAffixesHolder>().Affixes;
            for (int i = 0; i < _tabsData.Count; i++)
            {
                itemParameters.Add(new TabBarButtonParameters
                {
                    ItemId = (int)_tabsData[i].Category,
                    Action = OnCategorySelected,
                    IconSprite = affixes.Icon.Format(_tabsData[i].Category.ToString().ToLower()),
                    TitleText = _tabsData[i].Title.Key
                });
                itemIds.Add((int)_tabsData[i].Category);
            }
        }

        private void OnCategorySelected(int newSelectedCategoryId)
        {
            // The selection is cleared before the id changes, so UnselectMailEntriesEvent carries
            // the category being left.
            ClearSelection();
            
            _selectedCategoryId = newSelectedCategoryId;

            MailList.Parameters.EntriesParameters = GetListParameters(_mailSystem.GetMailsByType(SelectedCategory));
            MailList.As<DynamicEntryList>().UpdateData(MailList.Parameters);

            var scrollRect = gameObject.GetComponentInChildren<ScrollRectMoonshots>();
            // Each newly selected category's list is forced to the same scroll position, 1.
            scrollRect.ForceScrollPosition(1);
            
            UpdateButtons();
            UpdateSelectAll();
            RefreshUnreadMails(_mailSystem.GetUnreadMailsCountByCategory(SelectedCategory));
        }
        
        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            this.Listeners().RemoveAll();
        }

        private List<object> GetListParameters(List<MailData> mails)
        {
            var result = new List<object>();
            for (int i = 0; i < mails.Count; i++)
            {
                // Each entry starts checked if its id is already in _selected, which keeps checks
                // across rebuilds.
                result.Add(new MailEntryParameters(mails[i], OnMailOpen, OnMailSelect, 
                    _selected.Contains(mails[i].MailId)));
            }
            return result;
        }
        
        private void OnSelectAllStateChanged(bool selectAll)
        {
            var mails = MailList.Parameters.EntriesParameters;
            for (int i = 0; i < mails.Count; i++)
            {
                var mailEntry = (MailEntryParameters)mails[i];
                var mailId = mailEntry.MailData.MailId;
                // Only missing ids are added, so selecting all never duplicates ids that were
                // already checked.
                if (selectAll && !_selected.Contains(mailId)) // if _selected is cleared or somehow mailEntry.IsSelected doesn't match with the _selected list
                {
                    _selected.Add(mailId);
                }
                mailEntry.IsSelected = selectAll;
            }

            // Unselecting all empties the whole selection, not only the ids of the entries just
            // unchecked.
            if (!selectAll) // _selected is not correct anymore since we have toggled the selection
            {
                _selected.Clear();
            }
            UpdateButtons();

            // The same list instance, with its IsSelected flags changed, is handed back so
            // UpdateData redraws the checks.
            MailList.Parameters.EntriesParameters = mails;
            MailList.As<DynamicEntryList>().UpdateData(MailList.Parameters);
        }

        private void RefreshUnreadMails(int unreadCount)
        {
            // The unread count is passed as the format argument of the label's localization key.
            UnreadMails.As<LabelWidget>().SetText(UnreadMails.Parameters.LocId, unreadCount);
        }
        
        private void OnReadMails()
        {
            // ClearSelection returns a copy, so the request still holds the ids after _selected is
            // emptied.
            var readMails = ClearSelection();
            EventsManager.SendEvent(new ReadMailRequestEvent().Set(readMails, SelectedCategory));
        }
        
        private List<string> ClearSelection()
        {
            var toRead = new List<string>(_selected);
            
            // Entries are told to uncheck themselves for these ids in the current category.
            EventsManager.SendEvent(new UnselectMailEntriesEvent().Set(toRead, SelectedCategory));

            _selected.Clear();
            UpdateButtons();
            UpdateSelectAll();

            return toRead;
        }
        
        private void OnDeleteMails()
        {
            var toDelete = ClearSelection();
            EventsManager.SendEvent(new DeleteMailRequestEvent().Set(toDelete, SelectedCategory));
        }

        private void OnMailOpen(MailData mailData)
        {
            EventsManager.SendEvent(new OpenScreen().Set(_detailsScreenReference.AssetName,
                new MailDetailsScreenParameters().Set(mailData, _mailSystem.GetMailsByType(SelectedCategory))));
        }

        /// <summary>
        /// Called by an entry when its check changes; the ids then feed the read and delete
        /// requests.
        /// </summary>
        private void OnMailSelect(MailData mailData, bool state)
        {
            if (state)
            {
                _selected.Add(mailData.MailId);
            }
            else
            {
                _selected.Remove(mailData.MailId);
            }
            UpdateSelectAll();
            UpdateButtons();
        }

        private void UpdateSelectAll()
        {
            // The checkbox shows checked only when every listed entry is selected. With an empty
            // list 0 == 0 gives true, but the next line disables the checkbox in that case.
            var selectAll = _selected.Count == MailList.Parameters.EntriesParameters.Count;
            SelectAll.As<CheckBoxWidget>().SetEnabled(MailList.Parameters.EntriesParameters.Count > 0);
            SelectAll.As<CheckBoxWidget>().SetState(selectAll);
        }
        
        private void UpdateButtons()
        {
            // The selected count is formatted into both button labels, and the buttons become
            // interactable only when that count is at least 1.
            ReadAction.As<DefaultButtonWidget>().SetText(ReadAction.Parameters.LocId, _selected.Count); 
            DeleteAction.As<DefaultButtonWidget>().SetText(DeleteAction.Parameters.LocId, _selected.Count);
            ReadAction.As<DefaultButtonWidget>().Interactable = _selected.Count > 0;
            DeleteAction.As<DefaultButtonWidget>().Interactable = _selected.Count > 0;
        }
        
        protected override void AddListeners()
        {
            base.AddListeners();

            this
                .Listeners()
                .Add<MailsUpdatedEvent>(OnMailsUpdated)
                .Add<MailsReadUpdateEvent>(OnMailsReadUpdate);
        }

        private void OnMailsReadUpdate(MailsReadUpdateEvent eventData)
        {
            // Read updates for other categories are ignored, since the counter shows the selected
            // category only.
            if (SelectedCategory == eventData.MailCategory)
            {
                RefreshUnreadMails(eventData.UnreadCount);
            }
        }

        public override void Dispose()
        {
            base.Dispose();

            _selected.Clear();
        }

        private void OnMailsUpdated(MailsUpdatedEvent eventData)
        {
            // The null check skips updates that arrive before the mail list widget has spawned.
            if (eventData.MailCategory == SelectedCategory && MailList.As<DynamicEntryList>() != null)
            {
                // Rebuilt entries keep their checks from _selected, and ids of mails that were
                // removed leave the selection.
                _selected.RemoveAll(id => !eventData.Mails.Exists(m => m.MailId == id));
                MailList.Parameters.EntriesParameters = GetListParameters(eventData.Mails);
                MailList.As<DynamicEntryList>().UpdateData(MailList.Parameters);
                RefreshUnreadMails(Systems.Get<MailSystem>().GetUnreadMailsCountByCategory(SelectedCategory));
                UpdateButtons();
                UpdateSelectAll();
            }
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            
            UpdateButtons();
            UpdateSelectAll();
            RefreshUnreadMails(_mailSystem.GetUnreadMailsCountByCategory(SelectedCategory));

            // The compose button belongs to the title bar, so it can only be wired once that slot
            // has spawned, which is why this happens here.
            _composeBtn = TitleBar.As<MailScreenTitleBar>().GetButton();
            _composeBtn.SetText(_composeLocKey);
            _composeBtn.SetAction(OnComposeMail);
        }
    }
}
