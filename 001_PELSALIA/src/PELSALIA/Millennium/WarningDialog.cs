using System;
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Object = System.Object;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Generic warning dialog whose icon, title, message, buttons and any number of extra labels
    /// all come from WarningDialogParameters.
    /// </summary>
    public class WarningDialog: DialogWidget<WarningDialogParameters>
    {
        [SerializeField, SlotConstrain(typeof(ImageWidget))] private ImageSlotContent _warningIcon;
        [SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent _warningTitle;
        [SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent _warningMessage;
        [SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent _defaultExtra;

        private List<IPromise> _promises;
        private List<LabelSlotContent> _extras;

        protected override IPromise InitializeData()
        {
            // The parameters must be filled before spawning, and the extra labels must start
            // spawning here so _promises holds them.
            UpdateParameters();

            // Steps run one after another; the extras are awaited before the icon, title and
            // message are spawned.
            return Promise.Sequence(
                () => base.InitializeData(),
                () => Promise.All(_promises),
                () => _warningIcon.Parameters.Sprite != null ? SpawnContentInLayout(_warningIcon, _warningIcon.Parameters) : Promise.Resolved(),
                () => SpawnContentInLayout(_warningTitle, _warningTitle.Parameters),
                () => SpawnContentInLayout(_warningMessage, _warningMessage.Parameters));
        }

        /// <summary>
        /// This method prepares all of the needed sub-widgets for the dialog
        /// and spawns or updates the extra labels
        /// </summary>
        protected virtual void UpdateParameters()
        {
            TitleBar.Parameters.LocId = Model.TitleKey;
            TitleBar.Parameters.TitleFormat = Model.Title;

            _warningIcon.Parameters.Sprite = Model.WarningIcon;
            _warningTitle.Parameters.LocId = Model.WarningTitle;
            _warningMessage.Parameters.LocId = Model.WarningMessage;

            ActionBar.Parameters.Affirmative.LocId = Model.AffirmativeTextKey;
            ActionBar.Parameters.Negative.LocId = Model.NegativeTextKey;

            ActionBar.Parameters.Affirmative.Action = Model.Affirmative;
            ActionBar.Parameters.Negative.Action = Model.Negative;

            ActionBar.Parameters.Affirmative.Enabled = !Model.AffirmativeDisabled;
            ActionBar.Parameters.Negative.Enabled = !Model.NegativeDisabled;

            // Holds only the spawns started by this call; labels that are reused are updated in
            // place and add no promise.
            _promises = new List<IPromise>();
            if (_extras == null)
            {
                _extras = new List<LabelSlotContent>();
            }

            // Labels beyond the new Extras count are disposed from the end, so the remaining ones
            // keep their index.
            while (_extras.Count > Model.Extras.Count)
            {
                _extras.Last().Dispose();
                _extras.RemoveAt(_extras.Count-1);
            }

            for (var i = 0; i < Model.Extras.Count; i++)
            {
                // An existing label at index i is reused; only missing labels are cloned from
                // _defaultExtra.
                if (_extras.Count > i)
                {
                    _extras[i].As<LabelWidget>().UpdateData(Model.Extras[i]);
                }
                else
                {
                    var extra = new LabelSlotContent
                    {
                        Content = _defaultExtra.Content, 
                        SlotId = _defaultExtra.SlotId, 
                        Parameters = _defaultExtra.Parameters.Clone()
                    };
                    extra.Parameters.LocId = Model.Extras[i];
                    _promises.Add(SpawnContentInLayout(extra, extra.Parameters));
                    _extras.Add(extra);
                }
            }
        }

        /// <summary>
        /// Re-runs the same reconciliation, so changing the extras on data change reuses, adds or
        /// removes labels to match.
        /// </summary>
        protected override IPromise OnDataChanged()
        {
            UpdateParameters();
            return Promise.All(_promises);
        }

        public override void Dispose()
        {
            // Only empties the list; the labels are not disposed one by one here.
            _extras.Clear();

            base.Dispose();
        }
    }

    [Serializable]
    public class WarningDialogParameters: DialogParameters
    {
        /// <summary>
        /// Title key to be used
        /// </summary>
        public LocalizationKey TitleKey;

        /// <summary>
        /// Image of the warning icon
        /// </summary>
        public Sprite WarningIcon;

        /// <summary>
        /// Title of the Warning
        /// </summary>
        public LocalizationKey WarningTitle;

        /// <summary>
        /// Message of the warning
        /// </summary>
        public LocalizationKey WarningMessage;

        /// <summary>
        /// The affirmative button internal text
        /// </summary>
        public LocalizationKey AffirmativeTextKey;

        /// <summary>
        /// The negative button internal text
        /// </summary>
        public LocalizationKey NegativeTextKey;
        
        /// <summary>
        /// Determines if the affirmative button is enabled or disabled
        /// </summary>
        public bool AffirmativeDisabled;

        /// <summary>
        /// Determines if the negative button is enabled or disabled
        /// </summary>
        public bool NegativeDisabled;

        /// <summary>
        /// List of additional string keys to be included in the dialog display
        /// </summary>
        public List<LocalizationKey> Extras = new List<LocalizationKey>();
        
        /// <summary>
        /// This method sets the title and message to be used in the dialog,
        /// use this to streamline the creation of a Warning Dialog
        /// </summary>
        /// <param name="warningTitle">Title of the warning dialog</param>
        /// <param name="warningMessage">Message of the warning dialog</param>
        /// <returns>Returns a reference to this object to facilitate chaining</returns>
        public WarningDialogParameters Set(LocalizationKey warningTitle, LocalizationKey warningMessage)
        {
            WarningTitle = warningTitle;
            WarningMessage = warningMessage;

            return this;
        }

        /// <summary>
        /// This method sets the image to be used as the warning icon in the dialog,
        /// use this to streamline the creation of a Warning Dialog
        /// </summary>
        /// <param name="warningIcon">Warning icon to apply in the dialog</param>
        /// <returns>Returns a reference to this object to facilitate chaining</returns>
        public WarningDialogParameters Set(Sprite warningIcon)
        {
            WarningIcon = warningIcon;

            return this;
        }

        /// <summary>
        /// This method updates the button texts to be used,
        /// use this to streamline the creation of a Warning Dialog
        /// </summary>
        /// <param name="affirmative">Affirmative button text key to apply in the dialog</param>
        /// <param name="negative">Negative button text key to apply in the dialog</param>
        /// <returns>Returns a reference to this object to facilitate chaining</returns>
        public WarningDialogParameters SetButtonTexts(LocalizationKey affirmative, LocalizationKey negative = null)
        {
            AffirmativeTextKey = affirmative;
            NegativeTextKey = negative;

            return this;
        }

        /// <summary>
        /// This method sets the button actions to be mapped,
        /// use this to streamline the creation of a Warning Dialog
        /// </summary>
        /// <param name="affirmative">Affirmative button action to apply in the dialog</param>
        /// <param name="negative">Negative button action to apply in the dialog</param>
        /// <returns>Returns a reference to this object to facilitate chaining</returns>
        public WarningDialogParameters SetButtonActions(Action affirmative, Action negative = null)
        {
            Affirmative = affirmative;
            Negative = negative;

            return this;
        }
    }
}
