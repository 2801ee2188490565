/*
 * Holds the settings for a character message dialog. Each setter stores its values and returns the
 * same instance, so calls can be chained, as in Set(key, pose,
 * state).SetFollowedByMessage(true).SetDialogInitialDelaySeconds(0.5f). Values that are never set
 * keep their defaults: both flags false and a delay of zero.
 */
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class CharacterMessageDialogParameters : DialogParameters
	{
		public LocalizationKey MessageKey { get; private set; }
		public CharacterMessagePose Pose { get; private set; }
		public bool PrecededByMessage { get; private set; }
		public bool FollowedByMessage { get; private set; }
		public BackgroundClickableState Origin { get; private set; }
		public float InitialSecondsToAnimationDelay { get; private set; }

		/// <summary>
		/// Leaves the flags and the delay untouched, so a reused instance keeps whatever an earlier
		/// chain set.
		/// </summary>
		public CharacterMessageDialogParameters Set(LocalizationKey key, CharacterMessagePose pose, BackgroundClickableState backgroundClickableState)
		{
			MessageKey = key;
			Pose = pose;
			Origin = backgroundClickableState;
			return this;
		}

		public CharacterMessageDialogParameters SetPreceddedByMessage (bool precededByMessage)
		{
			PrecededByMessage = precededByMessage;
			return this;
		}

		public CharacterMessageDialogParameters SetFollowedByMessage(bool followedByMessage)
		{
			FollowedByMessage = followedByMessage;
			return this;
		}

		public CharacterMessageDialogParameters SetDialogInitialDelaySeconds(float initialSecondsDelay)
		{
			InitialSecondsToAnimationDelay = initialSecondsDelay;
			return this;
		}

		public enum BackgroundClickableState
		{
			BackgroundDoesNotClick,
			BackgroundIsClickable
		}
	}
}
