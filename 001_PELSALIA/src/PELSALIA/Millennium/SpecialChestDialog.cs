/*
 * Shows a special chest reward dialog: reward text and widget, a countdown to `EndTime` that
 * closes the dialog when it runs out, and a collect button. The action bar stays hidden until the
 * animator reports `IntroEnd`. Pressing collect sends collect and query events, disables the
 * button and triggers the collect animation; the `OutroEnd` animation event then closes the
 * dialog. The animation-event and countdown listeners are added and removed together.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Millenium.Consumables.Widgets;
using ElroRia.Millenium.WorldMap.Prospecting;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class SpecialChestDialog : DialogWidget<SpecialChestDialogParameters>
    {
        /// <summary>
        /// Trigger name set on `_animator` to start the collect animation; it must match a trigger
        /// parameter in the animator controller.
        /// </summary>
        private const string SPECIAL_CHEST_ANIMATOR_TRIGGER = "Collect";

        [SerializeField]
        protected StyledTextMeshProUgui Text;

        [SerializeField]
        protected StyledTextMeshProUgui Countdown;

        [SerializeField]
        protected Transform RewardTransform;

        [SerializeField]
        protected Widget RewardWidgetPrefab;

        [SerializeField]
        private LocalizationKey _formatKey;

        [SerializeField]
        private LocalizationKey _countdownKey;

        [SerializeField]
        private LocalizationKey _collectKey;

        [SerializeField]
        private Animator _animator;

        [SerializeField]
        private SpecialChestAnimationEvent _animationEvent;

        private Widget _rewardWidget;

        protected override IPromise InitializeData()
        {
            // The format key receives the reward amount as its argument.
            Text.Text = _formatKey.Text(Model.Reward.Amount);
            
            ConsumableEntryParameters parameters = new ConsumableEntryParameters()
                .Set(
                    Model.Reward.WodId,
                    ConsumableEntry.ActionType.Use,
                    Systems.Get<ConsumablesSystem>().PlayerStoreId
                );
            
            // Not part of the returned promise, so the reward widget may arrive after
            // initialization; `OnGetWidget` stores it.
            AssetProvider.GetWidget(RewardWidgetPrefab, parameters, RewardTransform).Then(OnGetWidget);

            ActionBar.Parameters.Affirmative.Action = Model.Affirmative;
            ActionBar.Parameters.Negative.Action = Model.Negative;
            ActionBar.Parameters.Secondary.Action = Model.Secondary;

            return Promise.Sequence(
                () => base.InitializeData()
            );
        }

        public override void OnInitialized()
        {
            // The collect button starts enabled but the bar hidden, until the intro animation
            // raises `IntroEnd`.
            ActionBar.As<DialogActionBar>().AffirmativeButton.Interactable = true;
            ActionBar.As<DialogActionBar>().AffirmativeButton.SetText(_collectKey);
            ActionBar.As<DialogActionBar>().Visible = false;
            base.OnInitialized();
        }

        public override void Dispose()
        {
            // Null when the reward widget never finished loading, in which case nothing is
            // disposed here.
            if (_rewardWidget != null)
            {
                _rewardWidget.Dispose();
                _rewardWidget = null;
            }
            
            base.Dispose();
        }

        protected override void AddListeners()
        {
            _animationEvent.OnAnimationEvent += OnAnimationEvent;
            // `UpdateCountdown` is registered only while listeners are attached, and removed again
            // in `RemoveListeners`.
            UpdatesManager.AddUpdate(UpdateCountdown);
            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            _animationEvent.OnAnimationEvent -= OnAnimationEvent;
            UpdatesManager.RemoveUpdate(UpdateCountdown);
            base.RemoveListeners();
        }

        private void UpdateCountdown()
        {
            double time = Model.EndTime - TimestampUtil.CurrentTime;
            // Reaching zero closes the dialog even if collect was never pressed.
            if (time <= 0)
            {
                Close();
            }
            else
            {
                Countdown.Text = _countdownKey.Text(time.ToTimeString());
            }
        }

        protected override void OnAffirmative()
        {
            EventsManager.SendEvent(new SpecialChestCollectEvent().Set(Model.SpecialChestId));
            EventsManager.SendEvent(new SpecialChestQueryEvent());
            // Disabled so the collect request cannot be sent twice while the animation plays.
            ActionBar.As<DialogActionBar>().AffirmativeButton.Interactable = false;
            _animator.SetTrigger(SPECIAL_CHEST_ANIMATOR_TRIGGER);
        }

        private void OnAnimationEvent(SpecialChestAnimationEventEnum eventEnum)
        {
            if (eventEnum == SpecialChestAnimationEventEnum.IntroEnd)
            {
                ActionBar.As<DialogActionBar>().Visible = true;
            } else if (eventEnum == SpecialChestAnimationEventEnum.OutroEnd)
            {
                Close();
            }
        }
        
        private void OnGetWidget(Widget widget)
        {
            _rewardWidget = widget;
            // First sibling, so the reward draws behind the other children of `RewardTransform`.
            _rewardWidget.transform.SetAsFirstSibling();
        }
    }

    [Serializable]
    public class SpecialChestDialogParameters : DialogParameters
    {
        public long SpecialChestId { get; private set; }
        public Quantity Reward { get; private set; }
        public double EndTime { get; private set; }

        /// <summary>
        /// Fills the read-only properties and returns this instance for chaining.
        /// </summary>
        public SpecialChestDialogParameters Set(long specialChestId, Quantity reward, double endTime)
        {
            SpecialChestId = specialChestId;
            Reward = reward;
            EndTime = endTime;
            return this;
        }
    }
}
