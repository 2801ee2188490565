/*
 * Defines the parameters and widget for a dialog that shows a title, message, description, time
 * progress bar and up to three buttons. Callers build the parameters and can chain SetButtonTexts
 * and SetButtonActions. InitializeData copies the keys and actions into the title bar, action bar
 * and labels, then spawns the child widgets. The dialog closes itself when the progress bar
 * reports completion.
 */
using System.Collections.Generic;
using ElroRia.Millenium;
using ElroRia.Millenium;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.Serialization;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public class TimeProgressDialogParameters : DialogParameters
    {
        /// <summary>
        /// FormerlySerializedAs lets data saved under the old field name Title load into TitleKey.
        /// </summary>
        [FormerlySerializedAs("Title")]
        public LocalizationKey TitleKey;
        public LocalizationKey Message;
        public LocalizationKey Description;

        public TimeMultiTextProgressBarParameters ProgressBarParameters;

        public LocalizationKey AffirmativeKey;
        public LocalizationKey NegativeKey;
        public LocalizationKey SecondaryKey;

        /// <summary>
        /// Any key not passed is reset to null, and the method returns this so calls can be
        /// chained.
        /// </summary>
        public TimeProgressDialogParameters SetButtonTexts(LocalizationKey affirmative, LocalizationKey negative = null, LocalizationKey secondary = null)
        {
            AffirmativeKey = affirmative;
            NegativeKey = negative;
            SecondaryKey = secondary;
            return this;
        }

        public TimeProgressDialogParameters SetButtonActions(System.Action affirmative, System.Action negative = null, System.Action secondary = null)
        {
            // The callbacks follow the same pattern and are stored in the base DialogParameters
            // fields.
            Affirmative = affirmative;
            Secondary = secondary;
            Negative = negative;
            return this;
        }
    }

    public class TimeProgressDialog : DialogWidget<TimeProgressDialogParameters>
    {
        [SerializeField][SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Description;

        [SerializeField][SlotConstrain(typeof(TimeMultiTextProgressBar))]
        protected TimeMultiTextProgressBarSlotContent Progress;

        [SerializeField][SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Message;

        protected override IPromise InitializeData()
        {
            TitleBar.Parameters.LocId = Model.TitleKey;

            Message.Parameters.LocId = Model.Message;
            ActionBar.Parameters.Affirmative.LocId = Model.AffirmativeKey;
            ActionBar.Parameters.Negative.LocId = Model.NegativeKey;
            ActionBar.Parameters.Secondary.LocId = Model.SecondaryKey;

            ActionBar.Parameters.Affirmative.Action = Model.Affirmative;
            ActionBar.Parameters.Negative.Action = Model.Negative;
            ActionBar.Parameters.Secondary.Action = Model.Secondary;

            Progress.Parameters = Model.ProgressBarParameters;
            // Hooking OnComplete here makes the dialog close when the progress bar finishes.
            Progress.Parameters.OnComplete = OnComplete;

            Description.Parameters.LocId = Model.Description;
            
            return Promise.All(new List<IPromise>()
            {
                base.InitializeData(),
                SpawnContentInLayout(Description, Description.Parameters),
                SpawnContentInLayout(Message, Message.Parameters),
                SpawnContentInLayout(Progress, Progress.Parameters)
            });
        }

        private void OnComplete()
        {
            Close();
        }
    }
}
