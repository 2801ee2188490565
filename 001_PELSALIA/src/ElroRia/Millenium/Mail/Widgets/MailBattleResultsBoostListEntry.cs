/*
 * Provides the boost lists for battle results. A row widget writes one string into a text
 * component, a serializable parameter and slot pair carries the list settings, and a widget spawns
 * a header label, a coloured background and the entry list from those settings. The leader widget
 * fills these parameters separately for hero, equipment and research boosts.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Mail.Widgets
{
	public sealed class MailBattleResultsBoostsListEntry : ListEntry<StringParameters>
	{
		/// <summary>
		/// A direct text component rather than a slot, so the row is filled synchronously and
		/// returns an already-resolved promise.
		/// </summary>
		[SerializeField] private TextMoonshots BoostTitle;

		protected override IPromise InitializeData()
		{
			BoostTitle.SetText(Model.Text);
			return Promise.Resolved();
		}
	}

	[System.Serializable]
	public class MailBattleResultsBoostsListParameters : WidgetParameters
	{
		/// <summary>
		/// Handed unchanged to the entry list, which builds one row per item.
		/// </summary>
		public System.Collections.Generic.List<object> Entries;
		public ColorReference BackgroundColor;
		public LocalizationKey Header;
	}

	[System.Serializable]
	public class MailBattleResultsBoostsListSlotContent : SlotContent
	{
		public MailBattleResultsBoostsListParameters Parameters;
	}

	public sealed class MailBattleResultsBoostsListWidget : Widget<MailBattleResultsBoostsListParameters>
	{
		[SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent Title;
		[SerializeField, SlotConstrain(typeof(ImageWidget))] private ImageSlotContent Background;
		[SerializeField, SlotConstrain(typeof(EntryList))] private EntryListSlotContent BoostsList;

		/// <summary>
		/// The three slots spawn concurrently; the returned promise resolves once all three have.
		/// </summary>
		protected override IPromise InitializeData()
		{
			Title.Parameters.LocId = Model.Header;
			BoostsList.Parameters.EntriesParameters = Model.Entries;
			Background.Parameters.Color = Model.BackgroundColor;

			return Promise.All(new IPromise[]
			{
				SpawnContentInLayout(Title, Title.Parameters),
				SpawnContentInLayout(Background, Background.Parameters),
				SpawnContentInLayout(BoostsList, BoostsList.Parameters)
			});
		}
	}
}
