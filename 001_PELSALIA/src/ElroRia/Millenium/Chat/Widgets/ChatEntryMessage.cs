/*
 * Shows one chat message as a widget. On first data it fills the name, body, relative time and
 * background parameters, spawns the optional translation controls, and then spawns the remaining
 * parts in order. Later data changes update the widgets that already exist instead of spawning
 * them again, and UpdateTimeStamp can be called from outside to refresh the time label. A
 * non-empty Model.TranslatedLanguage turns the translation controls on. The toggle flips
 * Model.IsTranslationShown, reports the change with an event, and swaps the body between the
 * translated and the original text.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using PELSALIA.Millennium;
using ElroRia.Millenium.Chat;
using ElroRia.Millenium.Localization;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Chat.Widgets
{
	/// <summary>
	/// Message entry in a chat entry list. 
	/// </summary>
	public class ChatEntryMessage : Widget<ChatTextBodyParameters> 
	{
		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent PlayerName;

		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent ChatTextBody = null;

		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent DateLabel;

		[SerializeField]
		[SlotConstrain(typeof(ExpandingButton))]
		protected ExpandingButtonSlotContent TranslatedFrom;

		[SerializeField]
		[SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent Arrow;

		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent ChatTanslationLanguage;

		[SerializeField]
		[SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent Background;

		[SerializeField]
		private ColorReference _ownBackgroundColor;

		[SerializeField]
		private ColorReference _otherBackgroundColor;

		[SerializeField]
		private LocalizationKey _secondsAgo;

		[SerializeField]
		private LocalizationKey _minutesAgo;

		[SerializeField]
		private LocalizationKey _daysAgo;

		[SerializeField]
		private LocalizationKey _hoursAgo;

		[SerializeField]
		private LocalizationKey _fromLanguage;

		[SerializeField]
		private LocalizationKey _translate;

		/// <summary>
		/// Caches the last text written by UpdateTimeStamp, so the label is rewritten only when the
		/// text changes. Because it starts empty, the first call writes the label unless the
		/// computed text is itself empty.
		/// </summary>
		private string _currentTimePassed = string.Empty;

		protected override IPromise InitializeData()
		{
			ChatTextBody.Parameters.Text = Model.TextBody;
			DateLabel.Parameters.Text = GetPassedTime();
			// Own messages and other players' messages get different background colours, and
			// OnDataChanged applies the same choice again later.
			Background.Parameters.Color = Model.IsOwnMessage ? _ownBackgroundColor : _otherBackgroundColor;
			Background.Parameters.ImageType = Image.Type.Sliced;
			Background.Parameters.FillCenter = true;
			PlayerName.Parameters.Text = Model.Name; 

			// The translation controls come first; when there is no translation this step is an
			// already resolved promise. Background, name, body and date then spawn one after
			// another, each waiting for the previous. UpdateTranslatedFrom runs last, once every
			// part exists, so the translation controls and the body text match the model.
			return SpawnTranslatedFrom().ThenSequence(
				() => SpawnContentInLayout(Background, Background.Parameters),
				() => SpawnContentInLayout(PlayerName, PlayerName.Parameters),
				() => SpawnContentInLayout(ChatTextBody, ChatTextBody.Parameters),
				() => SpawnContentInLayout(DateLabel, DateLabel.Parameters),
				UpdateTranslatedFrom);
		}

		protected override IPromise OnDataChanged()
		{
			// The slot may hold no live instance, so each widget is checked before it is touched.
			ImageWidget background = Background.As<ImageWidget>();
			if (background) {
				background.SetColor(Model.IsOwnMessage ? _ownBackgroundColor : _otherBackgroundColor);
			}

			LabelWidget playerNameContent = PlayerName.As<LabelWidget>();
			// Compares against the name set at initialization and only rewrites the label when
			// Model.Name differs from it.
			if (PlayerName.Parameters.Text != Model.Name  && playerNameContent)
			{
				playerNameContent.SetTextRaw(Model.Name);
			}

			UpdateTimeStamp();
			UpdateTranslatedFromText();
			// The translation controls are shown, hidden or spawned first, and the base
			// data-change handling runs only after that promise resolves.
			return UpdateTranslatedFrom().Then(() => base.OnDataChanged());
		}

		/// <summary>
		/// Public so callers can refresh the relative time on a timer. It writes only when the text
		/// has changed and the label exists.
		/// </summary>
		public void UpdateTimeStamp()
		{
			string dateText = GetPassedTime();
			LabelWidget dateLabelContent = DateLabel.As<LabelWidget>();
			if (!_currentTimePassed.Equals(dateText) && dateLabelContent)
			{
				dateLabelContent.SetTextRaw(dateText);
				_currentTimePassed = dateText;
			}
		}

		private IPromise SpawnTranslatedFrom()
		{
			if (Model.TranslatedLanguage != string.Empty) 
			{
				// When the translation is shown, the label uses the _fromLanguage text with the
				// language name; otherwise it uses the _translate text.
				ChatTanslationLanguage.Parameters.Text = Model.IsTranslationShown ? _fromLanguage.Text(GetLanguage()) : _translate.Text();
				TranslatedFrom.Parameters.Action = ToggleLanguage;

				// Unlike the main parts, these three spawn in parallel, and the returned promise
				// resolves when all of them have spawned.
				return Promise.All(
				SpawnContentInLayout(TranslatedFrom, TranslatedFrom.Parameters),
				SpawnContentInLayout(Arrow, Arrow.Parameters),
				SpawnContentInLayout(ChatTanslationLanguage, ChatTanslationLanguage.Parameters));
			}

			return Promise.Resolved();
		}

		private IPromise UpdateTranslatedFrom()
		{
			if (Model.TranslatedLanguage != string.Empty) 
			{
				// contentInstance tells whether the controls were spawned before. A message that
				// gains a translation after initialization has no instance yet, so the controls
				// are spawned now.
				if (TranslatedFrom.contentInstance != null)
				{
					ChatTanslationLanguage.As<LabelWidget>().Visible = true;
					TranslatedFrom.As<ExpandingButton>().Visible = true;
					Arrow.As<ImageWidget>().Visible = true;
					UpdateTranslatedFromText();
				}
				else
				{
					return SpawnTranslatedFrom();
				}
			}
			else if (TranslatedFrom.contentInstance != null)
			{
				ChatTanslationLanguage.As<LabelWidget>().Visible = false;
				TranslatedFrom.As<ExpandingButton>().Visible = false;
				Arrow.As<ImageWidget>().Visible = false;
			}

			return Promise.Resolved();
		}

		private string GetPassedTime()
		{
			// The largest whole unit above zero is used. For example, 2 h 59 min gives TotalDays
			// 0.12, which casts to 0, and TotalHours 2.98, which casts to 2, so the hours text
			// gets 2.
			TimeSpan timeDifference = DateTime.UtcNow.Subtract(Model.Date);
			LocalizationSystem localizationSystem = Systems.Get<LocalizationSystem>();
			if ((int)timeDifference.TotalDays > 0) { return _daysAgo.Text(localizationSystem.Number((int)timeDifference.TotalDays, 0)); }
			else if ((int)timeDifference.TotalHours > 0) { return _hoursAgo.Text(localizationSystem.Number((int)timeDifference.TotalHours, 0)); }
			else if ((int)timeDifference.TotalMinutes > 0) { return _minutesAgo.Text(localizationSystem.Number((int)timeDifference.TotalMinutes, 0)); }
			else
			{
				// Seconds are floored to a multiple of ten. For example, 37 s leaves a remainder
				// of 7, so the text shows 30.
				int remainder = (int)timeDifference.TotalSeconds % 10;
				return _secondsAgo.Text(localizationSystem.Number((int)timeDifference.TotalSeconds - remainder, 0));
			}
		}

		private void ToggleLanguage()
		{
			// The event carries the negated state before the model is flipped, so the event and
			// the model end with the same value.
			EventsManager.SendEvent(new ToggleChatMessageTranslationEvent().Set(Model.MessageIdPerSession, !Model.IsTranslationShown));
			Model.IsTranslationShown = !Model.IsTranslationShown;
			UpdateTranslatedFromText();
		}

		private void UpdateTranslatedFromText()
		{
			string translatedFromText = Model.IsTranslationShown ? _fromLanguage.Text(GetLanguage()) : _translate.Text();
			string chatTextBodyText = Model.IsTranslationShown ? Model.TextBody : Model.OriginalTextBody;
			if (ChatTanslationLanguage.Parameters.Text != translatedFromText && ChatTanslationLanguage.contentInstance != null)
			{
				ChatTanslationLanguage.As<LabelWidget>().SetTextRaw(translatedFromText);
			}

			// The body shows TextBody while the translation is shown and OriginalTextBody
			// otherwise.
			if (ChatTextBody.Parameters.Text != chatTextBodyText && ChatTextBody.contentInstance != null)
			{
				ChatTextBody.As<LabelWidget>().SetTextRaw(chatTextBodyText);
			}
		}
		
		private string GetLanguage()
		{
			string fullLanguage = Systems.Get<LanguageLocalizerSystem>().GetLocalizedLanguageName(Model.TranslatedLanguage);
			// Falls back to the raw language code when no localized name is returned.
			return fullLanguage ?? Model.TranslatedLanguage;
		}
	}
}
