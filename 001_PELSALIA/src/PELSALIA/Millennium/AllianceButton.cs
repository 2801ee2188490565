/*
 * Alliance button with two color tweens. The incentive tween plays after login when the player has
 * never been in an alliance, and it stops on any alliance update. The incoming-attack tween plays
 * while the attack count is positive. Handlers are registered in AddListeners. RemoveListeners
 * stops both tweens before dropping every listener.
 */
using PELSALIA.Millennium;
using PELSALIA.MoonshotsShared;
using ElroRia.Millenium.Alliance;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
    public class AllianceButton : ExpandingButton
    {
        [SerializeField]
        private GraphicColorTweener _incentivizedAllianceTweener;

        [SerializeField]
        private GraphicColorTweener _incomingAttackTweener;

        protected override void AddListeners()
        {
            _incentivizedAllianceTweener.Graphic.enabled = false;
            base.AddListeners();
            this.Listeners()
                .Add<AttacksTargetingAllianceCountChangedEvent>(OnAttacksTargetingAllianceCountChangedEvent)
                .Add<LoggedInPlayerAllianceEvent>(OnLoggedInPlayerAllianceEvent)
                .Add<AllianceUpdatedEvent>(OnAllianceUpdatedEvent);
        }

        private void OnLoggedInPlayerAllianceEvent(LoggedInPlayerAllianceEvent eventData)
        {
            // The IsPlaying check avoids restarting an incentive tween that is already running
            // when the login event arrives again.
            if (Systems.Get<AllianceSystem>().HasEverBeenInAlliance is false && _incentivizedAllianceTweener.IsPlaying is false)
                PlayAnimation(_incentivizedAllianceTweener);
        }

        private void OnAllianceUpdatedEvent(AllianceUpdatedEvent eventData)
        {
            StopAnimation(_incentivizedAllianceTweener);
        }

        /// <summary>
        /// Both tweens are stopped and their colors reset before the listeners go away, so neither
        /// keeps animating afterward.
        /// </summary>
        protected override void RemoveListeners()
        {
            StopAnimation(_incentivizedAllianceTweener);
            StopAnimation(_incomingAttackTweener);
            base.RemoveListeners();
            this.Listeners()
                .RemoveAll();
        }

        /// <summary>
        /// Example: a count of 3 plays the attack tween, and a count of 0 or below stops it.
        /// </summary>
        private void OnAttacksTargetingAllianceCountChangedEvent(AttacksTargetingAllianceCountChangedEvent eventData)
        {
            if (eventData.AttackCount > 0)
            {
                PlayAnimation(_incomingAttackTweener);
            }
            else
            {
                StopAnimation(_incomingAttackTweener);
            }
        }

        /// <summary>
        /// The parameter takes the PlayableMoonshots base type, and a null tweener is ignored.
        /// </summary>
        private static void PlayAnimation(PlayableMoonshots tweener)
        {
            if (tweener != null)
            {
                tweener.Play();
            }
        }

        /// <summary>
        /// Does nothing for a null tweener or one that is not playing. Otherwise it first puts the
        /// graphic back to the tweener's initial color, then stops the tweener.
        /// </summary>
        private static void StopAnimation(GraphicColorTweener tweener)
        {
            if (tweener == null || tweener.IsPlaying == false)
            {
                return;
            }

            tweener.Graphic.color = tweener.InitialState.Color.Value;
            tweener.Stop();
        }

    }
}
