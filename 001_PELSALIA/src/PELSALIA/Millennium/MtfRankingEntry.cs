/*
 * Shows one leaderboard row: the rank, the name and the points as labels, over three coloured
 * backgrounds. UpdateParameters writes the text and chooses the colours by rank, but it only fills
 * slot parameter objects. InitializeData then spawns the slots from those parameters, and
 * ApplyParameters pushes them into widgets that are already spawned when the row receives new
 * data. The file also declares two parameter classes whose Set methods return the same instance
 * for chaining.
 */
using ElroRia.Millenium.Mail.Widgets;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
    public class MtfRankingEntry : ListEntry<MtfRankingEntryParameters>
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent _ranking;
        [SerializeField, SlotConstrain(typeof(LabelWidget))] private LabelSlotContent _name;
        [SerializeField, SlotConstrain(typeof(LabelWidget))] protected LabelSlotContent _quantity;
        [SerializeField, SlotConstrain(typeof(ImageWidget))] protected ImageSlotContent _rankingBg;
        [SerializeField, SlotConstrain(typeof(ImageWidget))] protected ImageSlotContent _nameBg;
        [SerializeField, SlotConstrain(typeof(ImageWidget))] protected ImageSlotContent _pointsBg;

        /// <summary>
        /// Primary colours go to the rank background; secondary colours go to the name and points
        /// backgrounds.
        /// </summary>
        [SerializeField] public ColorReference _firstPlacePrimaryColor;
        [SerializeField] public ColorReference _firstPlaceSecondaryColor;
        [SerializeField] public ColorReference _secondPlacePrimaryColor;
        [SerializeField] public ColorReference _secondPlaceSecondaryColor;
        [SerializeField] public ColorReference _thirdPlacePrimaryColor;
        [SerializeField] public ColorReference _thirdPlaceSecondaryColor;
        [SerializeField] public ColorReference _ownPlacePrimaryColor;
        [SerializeField] public ColorReference _ownPlaceSecondaryColor;
        [SerializeField] public ColorReference _regularPrimayColor;

        /// <summary>
        /// Touches only the Parameters of each slot; nothing on screen changes until the slots are
        /// spawned or ApplyParameters pushes the values.
        /// </summary>
        protected void UpdateParameters()
        {
            _name.Parameters.Text = Model.EntryName;
            _quantity.Parameters.Text = Model.Quantity;
            // Concatenating with an empty string turns the long rank into its decimal text.
            _ranking.Parameters.Text = "" + Model.Ranking;

            ColorReference rankingColor;
            ColorReference nameColor;

            // Default for every rank outside 1 to 3, with the same colour on both backgrounds.
            rankingColor = _regularPrimayColor;
            nameColor = _regularPrimayColor;

            // For example, a Ranking of 2 gives the rank background the second-place primary
            // colour, and the name and points backgrounds the second-place secondary colour.
            switch (Model.Ranking)
            {
                case 1:
                    rankingColor = _firstPlacePrimaryColor;
                    nameColor = _firstPlaceSecondaryColor;
                    break;
                case 2:
                    rankingColor = _secondPlacePrimaryColor;
                    nameColor = _secondPlaceSecondaryColor;
                    break;
                case 3:
                    rankingColor = _thirdPlacePrimaryColor;
                    nameColor = _thirdPlaceSecondaryColor;
                    break;
            }

            _rankingBg.Parameters.Color = rankingColor;
            _nameBg.Parameters.Color = nameColor;
            _pointsBg.Parameters.Color = nameColor;
        }

        protected override IPromise InitializeData()
        {
            UpdateParameters();

            // Promise.Sequence starts each spawn only after the previous one resolves, so the
            // backgrounds are created before the labels.
            return Promise.Sequence(
                () => SpawnContentInLayout(_rankingBg, _rankingBg.Parameters),
                () => SpawnContentInLayout(_nameBg, _nameBg.Parameters),
                () => SpawnContentInLayout(_pointsBg, _nameBg.Parameters),
                () => SpawnContentInLayout(_ranking, _ranking.Parameters),
                () => SpawnContentInLayout(_name, _name.Parameters),
                () => SpawnContentInLayout(_quantity, _quantity.Parameters)
            );
        }

        /// <summary>
        /// After the base applies the new model, the text and colours are recomputed and written
        /// straight into the spawned label and image widgets, so InitializeData must already have
        /// spawned the slots.
        /// </summary>
        public override void ApplyParameters(MtfRankingEntryParameters parameters)
        {
            base.ApplyParameters(parameters);

            UpdateParameters();

            _name.As<LabelWidget>().ApplyParameters(_name.Parameters);
            _quantity.As<LabelWidget>().ApplyParameters(_quantity.Parameters);
            _ranking.As<LabelWidget>().ApplyParameters(_ranking.Parameters);

            _rankingBg.As<ImageWidget>().SetColor(_rankingBg.Parameters.Color);
            _nameBg.As<ImageWidget>().SetColor(_nameBg.Parameters.Color);
            _pointsBg.As<ImageWidget>().SetColor(_pointsBg.Parameters.Color);
        }
    }

    public class MtfRankingEntryLayout : WidgetParameters
    {
        public string StatusSpriteId;
        public string IconSpriteId;
        public string ItemName;
        public string Quantity;

        public MtfRankingEntryLayout()
        {
        }

        /// <summary>
        /// Returns this so that construction and assignment can be chained.
        /// </summary>
        public MtfRankingEntryLayout Set(string status, string icon, string itemName, string quantity)
        {
            StatusSpriteId = status;
            IconSpriteId = icon;
            ItemName = itemName;
            Quantity = quantity;

            return this;
        }
    }

    public class MtfRankingEntryParameters : WidgetParameters
    {
        public long Ranking;
        public string EntryName;
        public string Quantity;

        public MtfRankingEntryParameters()
        {
        }

        /// <summary>
        /// The itemName argument is stored as EntryName.
        /// </summary>
        public MtfRankingEntryParameters Set(long ranking, string itemName, string quantity)
        {
            Ranking = ranking;
            EntryName = itemName;
            Quantity = quantity;

            return this;
        }
    }
}
