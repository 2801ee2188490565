/*
 * Shows one ranking row with position, name and points, each on a background colored by position.
 * UpdateComponentsParameters writes the text and colors into the slot parameters. On first
 * initialization those parameters are used to spawn the widgets. On later data changes,
 * UpdateComponentsData applies the same values to the widgets that already exist.
 */
using ElroRia.Millenium.UI.Colors;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class ScheduledEventRankingEntryParameters : WidgetParameters
    {
        public int Position;
        public string Name;
        public string TotalPoints;
        
        /// <summary>
        /// Stores all three values and returns the same instance, so creating and filling the
        /// parameters can be chained.
        /// </summary>
        public ScheduledEventRankingEntryParameters Set(int position, string name, string totalPoints)
        {
            Position = position;
            Name = name;
            TotalPoints = totalPoints;
            return this;
        }
    }

    public class ScheduledEventRankingEntry : ListEntry<ScheduledEventRankingEntryParameters>
    {
        [SerializeField] [SlotConstrain(typeof(LabelWidget))] 
        private LabelSlotContent _ranking;
        
        [SerializeField] [SlotConstrain(typeof(LabelWidget))] 
        private LabelSlotContent _name;
        
        [SerializeField] [SlotConstrain(typeof(LabelWidget))] 
        private LabelSlotContent _points;

        [SerializeField] [SlotConstrain(typeof(ImageWidget))] 
        protected ImageSlotContent _rankingBackground;
        
        [SerializeField] [SlotConstrain(typeof(ImageWidget))] 
        protected ImageSlotContent _nameBackground;

        [SerializeField] [SlotConstrain(typeof(ImageWidget))] 
        protected ImageSlotContent _pointsBackground;
        
        [SerializeField] private RankingColors _rankingColors;
        [SerializeField] private RankingColor _ownColor;
        
        protected override IPromise InitializeData()
        {
            UpdateComponentsParameters();

            // Spawns run one after another: the three backgrounds first, then the three labels.
            return Promise.Sequence(
                () => SpawnContentInLayout(_rankingBackground, _rankingBackground.Parameters),
                () => SpawnContentInLayout(_nameBackground, _nameBackground.Parameters),
                () => SpawnContentInLayout(_pointsBackground, _pointsBackground.Parameters),
                () => SpawnContentInLayout(_ranking, _ranking.Parameters),
                () => SpawnContentInLayout(_name, _name.Parameters),
                () => SpawnContentInLayout(_points, _points.Parameters));
        }

        protected void UpdateComponentsParameters()
        {
            _name.Parameters.Text = Model.Name;
            _points.Parameters.Text = Model.TotalPoints;
            _ranking.Parameters.Text = Model.Position.ToString();
            // The color pair is looked up by position in RankingColors. The primary color goes
            // behind the position, and the secondary color goes behind both the name and the
            // points.
            var color = _rankingColors[Model.Position];
            _rankingBackground.Parameters.Color = color.Primary;
            _nameBackground.Parameters.Color = color.Secondary;
            _pointsBackground.Parameters.Color = color.Secondary;
        }
        
        private void UpdateComponentsData()
        {
            _ranking.As<LabelWidget>().ApplyParameters(_ranking.Parameters);
            _name.As<LabelWidget>().ApplyParameters(_name.Parameters);
            _points.As<LabelWidget>().ApplyParameters(_points.Parameters);
            _rankingBackground.As<ImageWidget>().SetColor(_rankingBackground.Parameters.Color);
            _nameBackground.As<ImageWidget>().SetColor(_nameBackground.Parameters.Color);
            _pointsBackground.As<ImageWidget>().SetColor(_pointsBackground.Parameters.Color);
        }
        
        /// <summary>
        /// Parameters must be refreshed first, because UpdateComponentsData only applies the stored
        /// parameters to the widgets.
        /// </summary>
        protected override IPromise OnDataChanged()
        {
            UpdateComponentsParameters();
            UpdateComponentsData();
            return base.OnDataChanged();
        }
    }
}
