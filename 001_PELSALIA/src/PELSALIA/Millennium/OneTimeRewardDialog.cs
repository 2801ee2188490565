/*
 * A dialog that lists one-time rewards under a header and closes through an action bar.
 * InitializeData looks up a trigger handler for the model's trigger, builds the list entries and
 * wires the buttons, then spawns every slot together. Button presses close the dialog first, then
 * call the model's callback, then the trigger handler.
 */
using UnityEngine.Serialization;
using System.Collections.Generic;
using PELSALIA.Millennium.WodIdInfo;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class OneTimeRewardDialog : DialogWidgetBase<OneTimeRewardDialogParameters>
	{
		[UnityEngine.SerializeField][FormerlySerializedAs("_spacing")]
		protected int Spacing 	= 10;
		[UnityEngine.SerializeField]
		[SlotConstrain(typeof(OneTimeRewardDialogHeader))]
		protected SlotContent					Header;
		[UnityEngine.SerializeField]
		[SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent				HeaderIcon;
		[UnityEngine.SerializeField][SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent				TitleReward;
		[UnityEngine.SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent				TitleQuantity;
		[UnityEngine.SerializeField]
		[SlotConstrain(typeof(EntryList))]
		protected EntryListSlotContent			ScrollableContent;
		[UnityEngine.SerializeField]
		[SlotConstrain(typeof(DialogActionBar))]
		protected DialogActionBarSlotContent	ActionBar;

		private IOneTimeRewardTriggerHandler _triggerHandler;

		/// <summary>
		/// The handler may be null; both press handlers check for that.
		/// </summary>
		protected override IPromise InitializeData()
		{
			_triggerHandler = Systems.Get<OneTimeRewardSystem>().GetTriggerHandler(Model.Trigger);
			
			UpdateScrollableContentParameters();
			ActionBar.Parameters.Affirmative.Action	= OnAffirmativePressed;
			ActionBar.Parameters.Negative.Action	= OnNegativePressed;
			// The negative button is shown only when the model supplies a negative callback.
			ActionBar.Parameters.Negative.Visible	= Model.OnNegative != null;

			return Promise.All(
				SpawnContentInLayout(Header, new OneTimeRewardDialogHeaderParameters().Set(Model.TitleKey,Model.DescriptionKey,Model.LocalizedTitle,Model.LocalizedDescription,Model.ShowCloseButton,Model.OnCloseButton)),
				SpawnHeaderIcon(),
				SpawnContentInLayout(TitleReward, TitleReward.Parameters),
				SpawnContentInLayout(TitleQuantity, TitleQuantity.Parameters),
				SpawnContentInLayout(ScrollableContent, ScrollableContent.Parameters),
				SpawnContentInLayout(ActionBar, ActionBar.Parameters)
			);
		}

		private IPromise SpawnHeaderIcon()
		{
			// The header icon is spawned only when a sprite is set; otherwise an already resolved
			// promise keeps Promise.All intact.
			if (HeaderIcon.Parameters.Sprite != null)
			{
				 return SpawnContentInLayout(HeaderIcon, HeaderIcon.Parameters);
			}
			return Promise.Resolved();
		}

		/// <summary>
		/// EntriesParameters and EntryPrefabs are parallel lists in which index i pairs parameters
		/// with a prefab. Custom entries come first, then one entry per reward, e.g. 2 custom
		/// entries and 3 rewards give 5 entries with the rewards at indexes 2 to 4.
		/// </summary>
		protected virtual void UpdateScrollableContentParameters()
		{
			ScrollableContent.Parameters.EntriesParameters = new List<object>();
			ScrollableContent.Parameters.EntryPrefabs = new List<Widget>();
			for (var i = 0; i < Model.CustomEntries.Count; i++)
			{
                ScrollableContent.Parameters.EntriesParameters.Add(Model.CustomEntries[i].Parameters);
                ScrollableContent.Parameters.EntryPrefabs.Add(Model.CustomEntries[i].Prefab);
			}
            for (var i = 0; i < Model.Rewards.Count; i++)
            {
                var reward = Model.Rewards[i];
                // The reward quantity is formatted through the localization system for the amount
                // text.
                var amount = Systems.Get<LocalizationSystem>().Number(reward.Quantity);

                ScrollableContent.Parameters.EntriesParameters.Add(
                    new OneTimeRewardEntryParameters().Set(reward.Id, reward.Quantity, amount));
                // Every reward row uses the shared EntryPrefab, while custom entries bring their
                // own.
                ScrollableContent.Parameters.EntryPrefabs.Add(ScrollableContent.Parameters.EntryPrefab);
            }
		}

		public override void OnInitialized()
		{
			ScrollableContent.As<EntryList>().SetSpacing(Spacing);
			// The label is replaced only when both the button and the key are present; otherwise
			// the button keeps its default text.
			if (ActionBar.As<DialogActionBar>().NegativeButton && Model.NegativeButtonKey)
			{
				ActionBar.As<DialogActionBar>().NegativeButton.SetText(Model.NegativeButtonKey);
			}

			if (ActionBar.As<DialogActionBar>().AffirmativeButton && Model.AffirmativeButtonKey)
			{
				ActionBar.As<DialogActionBar>().AffirmativeButton.SetText(Model.AffirmativeButtonKey);
			}
			base.OnInitialized();
		}

		/// <summary>
		/// Close runs before the callbacks, so they run after the dialog has begun closing.
		/// </summary>
		protected virtual void OnAffirmativePressed()
		{
			Close();
			if (Model.OnAffirmative != null)
			{
				Model.OnAffirmative();
			}
			
			if (_triggerHandler != null)
			{
				_triggerHandler.OnAffirmativePressed(Model);
			}
		}

		protected virtual void OnNegativePressed()
		{
			Close();
			if (Model.OnNegative != null)
			{
				Model.OnNegative();
			}
			if (_triggerHandler != null)
			{
				_triggerHandler.OnNegativePressed(Model);
			}
		}

		/// <summary>
		/// Clearing the prefab list drops the prefab references; InitializeData builds new lists.
		/// </summary>
		public override void Dispose()
		{
			_triggerHandler = null;
			ScrollableContent.Parameters.EntryPrefabs.Clear();
			base.Dispose();
		}
	}
}
