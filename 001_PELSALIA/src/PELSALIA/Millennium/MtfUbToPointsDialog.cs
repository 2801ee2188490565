/*
 * Builds the Unobtanium-to-points dialog: a title, a header row, one list row per conversion step
 * and a message, with the affirmative button running the model's callback. Rows come from
 * MtfSystem's conversion table, and each row widget fills its two labels and paints both cell
 * backgrounds in one configured colour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
	// Dialog listing how many event points each delivery size of Unobtanium yields.
	public class MtfUbToPointsDialog : DialogWidget<DialogParameters>
	{
		[SerializeField]
		[SlotConstrain(typeof(EntryList))]
		protected EntryListSlotContent UbToPoints;

		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent _message;

		[SerializeField]
		[SlotConstrain(typeof(MtfUbToPointsEntryHeader))]
		protected SlotContent _headers;

		private MtfSystem _mtfSystem;

		[SerializeField]
		private LocalizationKey _affirmativeKey;

		[SerializeField]
		private LocalizationKey _ubToPointsKey;

		[SerializeField]
		private LocalizationKey _messageKey;

		protected override void Awake()
		{
			_mtfSystem = Systems.Get<MtfSystem>();

			base.Awake();
		}

		protected override IPromise InitializeData()
		{
			LocalizationSystem localization = Systems.Get<LocalizationSystem>();

			TitleBar.Parameters.TitleFormat = localization.Text(_ubToPointsKey);
			ActionBar.Parameters.Affirmative.LocId = _affirmativeKey;
			ActionBar.Parameters.Affirmative.Action = Model.Affirmative;
			UbToPoints.Parameters.EntriesParameters = GetRewards(_mtfSystem.UnobtaniniumCoversionPoints);
			// The message is the localized text, a blank line made of two newlines, then
			// MtfSystem's conversion rate line.
			_message.Parameters.Text = localization.Text(_messageKey) + Constants.Environment.NewLine + Constants.Environment.NewLine + _mtfSystem.Helper.GetConversionRateInfoLine(0);

			List<IPromise> promises = new List<IPromise>();

			promises.Add(base.InitializeData());
			promises.Add(SpawnContentInLayout(UbToPoints, UbToPoints.Parameters));
			promises.Add(SpawnContentInLayout(TitleBar, TitleBar.Parameters));
			// The header row takes no parameters; it only colours backgrounds and shows labels
			// configured on its slots.
			promises.Add(SpawnContentInLayout(_headers, null));
			promises.Add(SpawnContentInLayout(_message, _message.Parameters));

			// Promise.All starts every spawn at once and resolves when all finish, so unlike the
			// Sequence used by the rows, no spawn waits on another.
			return Promise.All(promises);
		}

		protected List<object> GetRewards(List<MtfUnobtaniniumPoints> ubToPoints)
		{
			var result = new List<object>();

			// Starts at 1, leaving out the table's first entry; the points text gets a plus sign,
			// so a bonus of 50 reads "+50".
			for (int i = 1; i < ubToPoints.Count; i++)
			{
				MtfUnobtaniniumPoints item = ubToPoints[i];

				result.Add(new MtfUbToPointsParameters().Set(item.DeliverySize, "+" +  item.PointsBonus));
			}

			return result;
		}
	}

	/// <summary>
	/// One table row: range and points labels over two background images that share
	/// _regularPrimayColor.
	/// </summary>
	public class MtfUbToPointsEntry : ListEntry<MtfUbToPointsParameters>
	{
		[SlotConstrain(typeof(LabelWidget))]
		[SerializeField]
		private LabelSlotContent _range;

		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent _points;

		[SlotConstrain(typeof(ImageWidget))]
		[SerializeField]
		protected ImageSlotContent _rangeBg;

		[SlotConstrain(typeof(ImageWidget))]
		[SerializeField]
		protected ImageSlotContent _pointsBg;

		[SerializeField]
		public ColorReference _regularPrimayColor;

		/// <summary>
		/// Must run before the spawns in InitializeData so the slots are created with the model's
		/// text and the colour.
		/// </summary>
		protected void UpdateParameters()
		{
			_range.Parameters.Text = Model.Range;
			_points.Parameters.Text = Model.Quantity;

			_rangeBg.Parameters.Color = _regularPrimayColor;
			_pointsBg.Parameters.Color = _regularPrimayColor;
		}

		protected override IPromise InitializeData()
		{
			UpdateParameters();

			return Promise.Sequence(
				() => SpawnContentInLayout(_rangeBg, _rangeBg.Parameters),
				() => SpawnContentInLayout(_pointsBg, _pointsBg.Parameters),
				() => SpawnContentInLayout(_range, _range.Parameters),
				() => SpawnContentInLayout(_points, _points.Parameters)
			);
		}
	}

	/// <summary>
	/// Static header row: sets the two background colours and spawns the labels with their
	/// slot-configured parameters.
	/// </summary>
	public class MtfUbToPointsEntryHeader : Widget<WidgetParameters>
	{
		[SerializeField]
		[SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent _rangeBg;

		[SerializeField]
		[SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent _pointsBg;

		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent _rangeLabel;

		[SlotConstrain(typeof(LabelWidget))]
		[SerializeField]
		protected LabelSlotContent _pointsLabel;

		[SerializeField]
		public ColorReference _regularPrimayColor;

		protected void UpdateParameters()
		{
			_rangeBg.Parameters.Color = _regularPrimayColor;
			_pointsBg.Parameters.Color = _regularPrimayColor;
		}

		protected override IPromise InitializeData()
		{
			UpdateParameters();

			return Promise.Sequence(
				() => SpawnContentInLayout(_rangeBg, _rangeBg.Parameters),
				() => SpawnContentInLayout(_pointsBg, _pointsBg.Parameters),
				() => SpawnContentInLayout(_rangeLabel, _rangeLabel.Parameters),
				() => SpawnContentInLayout(_pointsLabel, _pointsLabel.Parameters)
			);
		}
	}

	public class MtfUbToPointsParameters : WidgetParameters
	{
		public string Range;

		public string Quantity;

		/// <summary>
		/// Returns this instance so construction and filling fit in one expression, as in
		/// GetRewards.
		/// </summary>
		public MtfUbToPointsParameters Set(string range, string quantity)
		{
			Range = range;
			Quantity = quantity;

			return this;
		}
	}
}
