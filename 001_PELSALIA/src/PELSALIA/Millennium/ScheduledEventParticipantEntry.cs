/*
 * Draws one player's row in an event ranking: position, name, formatted total points, profile
 * icon, and an optional arrow and expanding button that open the player's profile. InitializeData
 * fills the slot parameters from the model and spawns the six slots in order. OnInitialized, and
 * later OnDataChanged, apply visibility. OnDataChanged also pushes the rebuilt parameters into the
 * spawned label and image widgets. A row without a player shows an empty name and no icon, and
 * pressing its button does nothing.
 */
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class ScheduledEventParticipantEntry : ListEntry<ScheduledEventParticipantEntryParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _ranking;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _name;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _points;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        private ImageSlotContent _icon;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        private ImageSlotContent _arrow;
        
        [SerializeField]
        [SlotConstrain(typeof(ExpandingButton))]
        private ExpandingButtonSlotContent _button;

        protected override IPromise InitializeData()
        {
            UpdateComponentsParameters();

            return Promise.Sequence(
                () => SpawnContentInLayout(_ranking, _ranking.Parameters),
                () => SpawnContentInLayout(_name, _name.Parameters),
                () => SpawnContentInLayout(_points, _points.Parameters),
                () => SpawnContentInLayout(_icon, _icon.Parameters),
                () => SpawnContentInLayout(_arrow, _arrow.Parameters),
                () => SpawnContentInLayout(_button, _button.Parameters)
            );
        }

        public override void OnInitialized()
        {
            // Visibility goes through the spawned widgets via As, so it is applied here, after
            // spawning, rather than in UpdateComponentsParameters.
            UpdateButtonVisible();
            base.OnInitialized();
        }

        protected void UpdateComponentsParameters()
        {
            // The name falls back to an empty string when the ranking entry has no player; points
            // and position are read from the ranking entry even then.
            _name.Parameters.Text = Model.RankingPlayer.Player != null ? Model.RankingPlayer.Player.Name : string.Empty;
            _points.Parameters.Text = Model.RankingPlayer.TotalPoints.ToQuantityStringFull();
            _ranking.Parameters.Text = Model.RankingPlayer.Position.ToString();           
            // Without a player the sprite id is cleared and the icon hidden (UpdateButtonVisible),
            // so a reused row does not show the previous row's sprite.
            if (Model.RankingPlayer.Player != null)
            {
                _icon.Parameters.SpriteId = Systems.Get<PlayerProfileSystem>().GetSpriteIdByIconId(Model.RankingPlayer.Player.Icon);            
            }
            else
            {
                _icon.Parameters.SpriteId = default;
            }
            // The action points at the virtual OnButtonPressed, so a subclass can change what a
            // press does.
            _button.Parameters.Action = OnButtonPressed;
        }

        private void UpdateComponentsData()
        {
            _ranking.As<LabelWidget>().ApplyParameters(_ranking.Parameters);
            _name.As<LabelWidget>().ApplyParameters(_name.Parameters);
            _points.As<LabelWidget>().ApplyParameters(_points.Parameters);
            _icon.As<ImageWidget>().UpdateData(_icon.Parameters);
            // The button parameters are not reapplied here, only the visibility that depends on
            // ShowArrow and the player.
            UpdateButtonVisible();
        }

        private void UpdateButtonVisible()
        {
            // Arrow and button are shown or hidden together from ShowArrow, whether or not a
            // player is present.
            _arrow.As<ImageWidget>().Visible = Model.ShowArrow;
            _button.As<ExpandingButton>().Visible = Model.ShowArrow;
            _icon.As<ImageWidget>().Visible = Model.RankingPlayer.Player != null;
        }

        protected override IPromise OnDataChanged()
        {
            // Parameters are rebuilt from the new model before they are applied to the spawned
            // widgets.
            UpdateComponentsParameters();
            UpdateComponentsData();
            return base.OnDataChanged();
        }

        protected virtual void OnButtonPressed()
        {
            // No profile is opened for a row without a player.
            if (Model.RankingPlayer.Player != null)
                Systems.Get<PlayerProfileSystem>().OpenPlayerProfileScreen(Model.RankingPlayer.Player.Id);
        }
    }

    public class ScheduledEventParticipantEntryParameters : WidgetParameters
    {
        public Com.Elroria.Millennium.Protobuf.Events.RankingPlayer RankingPlayer;
        public bool ShowArrow;

        /// <summary>
        /// Fills both fields and returns this for chaining after construction; showArrow defaults
        /// to false, which hides the arrow and the button.
        /// </summary>
        public ScheduledEventParticipantEntryParameters Set(Com.Elroria.Millennium.Protobuf.Events.RankingPlayer rankingPlayer, bool showArrow = false)
        {
            RankingPlayer = rankingPlayer;
            ShowArrow = showArrow;
            return this;
        }
    }
}
