/*
 * Base for a clickable skill node that shows the skill's icon, level progress, lock state,
 * selection frame and, while a related task runs, its countdown. Subclasses supply levels, lock
 * flags and names, and may override TaskTypeString and FindTaskForCurrentSkill to fill
 * TaskForCurrentSkill. InitializeData loads the icon, finds the task and starts or stops the
 * periodic update; OnInitialized then calls UpdateVisuals, which derives every indicator from the
 * abstract properties. An ActiveTaskUpdatedEvent, subscribed only when TaskTypeString is
 * non-empty, repeats the task lookup, the update toggle and the redraw.
 */
namespace ElroRia.Millenium.SkillTree
{
    using System;
    using PELSALIA.Millennium;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;
    using UnityEngine.UI;

    [Serializable]
    public class SkillTreeSlotContent : SlotContent
    {
        public SkillTreeWidgetParameters Parameters = new SkillTreeWidgetParameters();
    }

    public abstract class SkillTreeSkillWidget : Widget<SkillTreeSkillParameters>, IHasWodId, HasButton
    {
        [SerializeField] protected GameObject SkillLockOverlay;
        [SerializeField] protected GameObject RequirementLockOverlay;

        [SerializeField] protected Button SelectionButton;
        [SerializeField] protected ImageMoonshots SkillIcon;
        [SerializeField] protected ImageMoonshots SelectionOutline;
        [SerializeField] protected ImageMoonshots MainBorder;
        [SerializeField] protected ImageMoonshots CornerFill;
        [SerializeField] protected ImageMoonshots UnlockProgressBar;
        [SerializeField] protected ImageMoonshots UnlockProgressBarBackground;
        [SerializeField] protected ImageMoonshots TimeProgressBar;
        [SerializeField] protected ImageMoonshots TimeProgressBarBackground;
        [SerializeField] protected ImageMoonshots BarStatusIcon;
        [SerializeField] protected Transform MaxedBorderDivider;
        [SerializeField] protected ImageMoonshots MaxedFillBackground;
        [SerializeField] protected StyledTextMeshProUgui TopLabel;
        [SerializeField] protected TextMoonshots UnlockProgressLabel;
        [SerializeField] protected ColorReference NormalBorderColor;
        [SerializeField] protected ColorReference LockedBorderColor;
        [SerializeField] protected Sprite MaxedBarIcon;
        [SerializeField] protected Sprite LockedBarIcon;
        /// <summary>
        /// Distance CornerFill is shifted right and down while the node is selected.
        /// </summary>
        [SerializeField] protected float SelectedBorderWidth;
        [SerializeField] protected AudioAsset ClickSound;
        [SerializeField] protected LocalizationKey _proportionalValueLocKey;
        
        protected bool _isSelected;
        /// <summary>
        /// Null unless a subclass's FindTaskForCurrentSkill sets it. The timer bar, the countdown
        /// label and the update loop all key off this value.
        /// </summary>
        protected ITask TaskForCurrentSkill;

        private UpdateHandler _updateHandler;

        /// <summary>
        /// Mirrors whether _updateHandler has been started, so HandleUpdateLoop only starts or
        /// stops it when the state changes.
        /// </summary>
        private bool _isListening = false;

        private const float UPDATE_FREQUENCY = 1;
        /// <summary>
        /// Within every ten seconds of SecondsLeft, remainders 0 to 5 show the countdown and 6 to 9
        /// show the skill name.
        /// </summary>
        private const int TEXTTOGGLE_SECONDS = 5;

        protected abstract void OnSkillPressed();

        protected abstract string IconAssetName { get; }
        protected abstract string SkillNameId { get; }

        protected abstract int CurrentSkillLevel { get; }

        protected abstract int MaxSkillLevel { get; }

        protected abstract bool IsSkillLocked { get; }

        protected abstract bool IsRequirementLocked { get; }

        protected override void Awake()
        {
            base.Awake();
            // Created once in Awake; InitializeData and task events only start or stop it.
            _updateHandler = this.CreateUpdateHandler(OnTimeProgressUpdate, UPDATE_FREQUENCY);
        }
        
        protected override IPromise InitializeData()
        {
            // Reset because RemoveListeners stops the handler without clearing this flag;
            // otherwise HandleUpdateLoop could skip restarting it.
            _isListening = false;
            _isSelected = false;
            // The icon is made visible only once its sprite has been loaded and set.
            AssetProvider.GetSpriteAndSet(IconAssetName, SkillIcon).Then(() => SkillIcon.Visible = true);

            // The task must be looked up before HandleUpdateLoop, which decides from it whether
            // the timer runs.
            FindTaskForCurrentSkill();
            HandleUpdateLoop();
            SetSelected(false);
            
            return Promise.Resolved();
        }

        public virtual void UpdateVisuals()
        {
            var isSkillMaxed = CurrentSkillLevel >= MaxSkillLevel;

            MaxedBorderDivider.gameObject.SetActive(isSkillMaxed);
            MaxedFillBackground.gameObject.SetActive(isSkillMaxed);
            CornerFill.gameObject.SetActive(isSkillMaxed);
            TimeProgressBarBackground.gameObject.SetActive(!isSkillMaxed);
            UnlockProgressBarBackground.gameObject.SetActive(!isSkillMaxed);
            // The status icon appears for a maxed skill, or for one whose requirements are locked
            // while the skill itself is not. The sprite set below tells the two cases apart.
            BarStatusIcon.gameObject.SetActive(isSkillMaxed || (IsRequirementLocked && !IsSkillLocked));
            TimeProgressBar.gameObject.SetActive(TaskForCurrentSkill != null);

            SkillLockOverlay.gameObject.SetActive(IsSkillLocked);
            RequirementLockOverlay.gameObject.SetActive(IsRequirementLocked);

            // Float division: level 3 of 5 gives 0.6. A MaxSkillLevel of 0 yields NaN or infinity
            // instead of an exception.
            UnlockProgressBar.fillAmount = (float) CurrentSkillLevel / MaxSkillLevel;
            BarStatusIcon.sprite = isSkillMaxed ? MaxedBarIcon : LockedBarIcon;
            CornerFill.ColorReference = IsSkillLocked ? LockedBorderColor : NormalBorderColor;
            MainBorder.ColorReference = IsSkillLocked ? LockedBorderColor : NormalBorderColor;
            SelectionOutline.ColorReference = IsSkillLocked ? LockedBorderColor : NormalBorderColor;

            SetTopLabelText();
            UnlockProgressLabel.text = _proportionalValueLocKey.Text(CurrentSkillLevel, MaxSkillLevel);
            SetTimeProgressFillAmount();
            UpdateSelectedFrame();
            
            // The position is set now and, if the object is active, written again at the end of
            // the frame. StartCoroutine needs an active object, hence the check.
            transform.localPosition = Model.LocalPosition;
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(RepositionSkill());
            }
        }
        
        public override void OnInitialized()
        {
            base.OnInitialized();
            UpdateVisuals();
        }

        public void SetSelected(bool selected)
        {
            _isSelected = selected;
            
            var frameOffset = _isSelected ? SelectedBorderWidth : 0;
            // With SelectedBorderWidth 4, a selected node moves CornerFill to (4,-4); deselecting
            // returns it to (0,0).
            CornerFill.GetComponent<RectTransform>().anchoredPosition = new Vector2(frameOffset, -frameOffset);
            UpdateSelectedFrame();
        }

        public void UpdateSelectedFrame()
        {
            SelectionOutline.gameObject.SetActive(_isSelected);
        }

        public override void Dispose()
        {
            // Turns back on every child that UpdateVisuals or SetSelected may have hidden, before
            // the base disposal runs.
            SelectionOutline.gameObject.SetActive(true);
            MaxedBorderDivider.gameObject.SetActive(true);
            MaxedFillBackground.gameObject.SetActive(true);
            CornerFill.gameObject.SetActive(true);
            UnlockProgressBar.gameObject.SetActive(true);
            TimeProgressBarBackground.gameObject.SetActive(true);
            UnlockProgressBarBackground.gameObject.SetActive(true);
            BarStatusIcon.gameObject.SetActive(true);
            TimeProgressBar.gameObject.SetActive(true);
            SkillLockOverlay.gameObject.SetActive(true);
            RequirementLockOverlay.gameObject.SetActive(true);
            base.Dispose();
        }

        protected override void AddListeners()
        {
            // With the default empty TaskTypeString no task event is subscribed, so task changes
            // after initialization are not picked up.
            if (!string.IsNullOrEmpty(TaskTypeString))
            {
                Listeners().Add<ActiveTaskUpdatedEvent>(OnTaskUpdate);
            }
            SelectionButton.onClick.AddListener(OnSkillPressed);
            
            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            if (Listeners() != null)
            {
                Listeners().RemoveAll();
            }

            // Stopping here means no timer tick runs after listeners are removed.
            if (_updateHandler != null)
            {
                _updateHandler.StopUpdate();
            }

            if(SelectionButton != null)
                SelectionButton.onClick.RemoveAllListeners();
            
            base.RemoveListeners();
        }

        protected virtual string TaskTypeString => string.Empty;

        protected virtual void FindTaskForCurrentSkill()
        {
        }

        /// <summary>
        /// Same order as InitializeData: find the task, toggle the timer, then redraw with the new
        /// task.
        /// </summary>
        private void OnTaskUpdate(ActiveTaskUpdatedEvent eventData)
        {
            FindTaskForCurrentSkill();
            HandleUpdateLoop();
            UpdateVisuals();
        }

        private void HandleUpdateLoop()
        {
            var shouldBeListening = TaskForCurrentSkill != null;

            if (shouldBeListening != _isListening)
            {
                _isListening = shouldBeListening;

                if (_isListening)
                {
                    _updateHandler.StartUpdate();
                }
                else
                {
                    _updateHandler.StopUpdate();
                }
            }
        }

        private void OnTimeProgressUpdate()
        {
            // Runs only while the handler is started, which HandleUpdateLoop allows only with a
            // non-null task. SecondsLeft 125 gives remainder 5 and shows the countdown; 127 gives
            // 7 and shows the name.
            var isOnModValue = TaskForCurrentSkill.SecondsLeft % 10 <= TEXTTOGGLE_SECONDS;
            SetTopLabelText(isOnModValue);
            SetTimeProgressFillAmount();
        }

        private void SetTimeProgressFillAmount()
        {
            float timePercent = 0;
            if (TaskForCurrentSkill != null)
            {
                // Elapsed share of the task: a 600-second task with 150 left fills 450/600 = 0.75.
                // With no task the bar stays empty.
                timePercent = (float)(TaskForCurrentSkill.SecondsDuration - TaskForCurrentSkill.SecondsLeft) / TaskForCurrentSkill.SecondsDuration;
            }
            
            TimeProgressBar.fillAmount = timePercent;
        }

        private void SetTopLabelText(bool toTime = false)
        {
            // The task label and remaining time appear on two lines only when requested and a task
            // exists; otherwise the localized skill name is shown.
            TopLabel.Text = toTime && TaskForCurrentSkill != null
                ? TaskForCurrentSkill.PrimaryLabelText + Moonshots.Shared.Constants.Environment.NewLine +
                  TaskForCurrentSkill.SecondsLeft.ToTimeString()
                : Moonshots.Shared.Systems.Get<LocalizationSystem>().Text(SkillNameId);
        }
        
        private System.Collections.IEnumerator RepositionSkill()
        {
            yield return new WaitForEndOfFrame();
            // Reapplies the model position after the frame, overwriting any change made to
            // localPosition during that frame.
            transform.localPosition = Model.LocalPosition;
        }
        
        public override void ApplyParameters(SkillTreeSkillParameters parameters)
        {
            base.ApplyParameters(parameters);
            Model.SkillId = parameters.SkillId;
            Model.LocalPosition = parameters.LocalPosition;
        }
        
        public int GetWodId() => Model.SkillId;
        public Button GetButton() => SelectionButton;
    }
}
