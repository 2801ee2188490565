/*
 * Info box widget that describes a world-map object or march from its InfoBoxParameters Model and
 * lays out its slots: title, bookmark, icon, action bar, grouped labels and an optional progress
 * bar. Awake fetches the localization system and the info box helper. InitializeData fills in slot
 * parameters through virtual hooks and then spawns every slot at once. Subclasses override those
 * hooks (icon, text, title and button parameters), and the same hooks feed later refreshes through
 * UpdateTexts and UpdateButtons. The file also defines serializable types that map a
 * WorldMapObjectType to an InfoBoxWidget.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Widgets.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium {
    public class InfoBoxWidget : Widget<InfoBoxParameters> {
        [SerializeField]
        [SlotConstrain(typeof(BookmarkButtonWidget))]
        protected BookmarkButtonSlotContent Bookmark;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent BookmarkText;

        [SerializeField]
        [SlotConstrain(typeof(DialogTitleBar))]
        protected DialogTitleBarSlotContent Title;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Icon;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent IconCorner;

        [SerializeField]
        [SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent IconButton;

        [SerializeField]
        [SlotConstrain(typeof(MultilineActionBar))]
        protected MultilineActionBarSlotContent ActionBar;

        [SerializeField]
        [SlotConstrain(typeof(InformationButton))]
        protected InformationButtonSlotContent InformationButton;

        /// <summary>
        /// The order of this list sets the order of the action bar's buttons, and GetButton depends
        /// on positions matching between the two.
        /// </summary>
        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        protected List<InfoBoxButtonSlotContent> Buttons;

        /// <summary>
        /// Each entry's InfoBoxGroup chooses which parameters its label gets, both at spawn and in
        /// UpdateTexts.
        /// </summary>
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected List<InfoBoxGroupSlotContent> Titles;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected List<InfoBoxGroupSlotContent> Texts;

        [SerializeField]
        [SlotConstrain(typeof(TimeMultiTextProgressBar))]
        protected TimeMultiTextProgressBarSlotContent Progress;

        protected LocalizationSystem LocalizationSystem;
        protected WorldMapInfoBoxHelper WorldMapInfoBoxHelper;

        protected InfoBoxPrefabs Prefabs => Model.Prefabs;
        protected string Unknown => LocalizationSystem.Text(Prefabs.UnknownKey);

        /// <summary>
        /// A march's own player wins over the world map object's player; zero is treated elsewhere
        /// as "no owner".
        /// </summary>
        protected long OwnerId => Model.March != null ? Model.March.MarchData.PlayerId : Systems.Get<WorldMapSystem>().WorldMapHelper.GetPlayerId(Model.WorldMapObject);

        /// <summary>
        /// These references must be set before InitializeData, the text hooks or Unknown run,
        /// because all of them dereference the fields.
        /// </summary>
        protected override void Awake() {
            LocalizationSystem = Systems.Get<MillenniumLocalizationSystem>();
            WorldMapInfoBoxHelper = Systems.Get<WorldMapSystem>().WorldMapInfoBoxHelper;
            base.Awake();
        }

        protected override IPromise InitializeData() {
            // Objects without an owner leave the last selected player unchanged.
            if (OwnerId != 0) {
                AccountSystem.LastSelectedPlayerId = OwnerId;
            }

            Title.Parameters.Close = OnCloseButton;

            Bookmark.Parameters.Coordinates = Model.Coordinates;
            // Location text is built from the region id, X and Y of the model's coordinates.
            BookmarkText.Parameters.Text = LocalizationSystem.Text(Prefabs.LocationFormatKey, Model.Coordinates.RegionId, Model.Coordinates.X, Model.Coordinates.Y);

            IconButton.Parameters.Action = OnIconButtonPressed;

            // Both updates must come before spawning, because the spawn calls below read
            // Icon.Parameters and ActionBar.Parameters.
            UpdateIconParameters();
            UpdateButtonParameters();

            // All spawns start together, and Titles and Texts get one label per entry with
            // parameters chosen by that entry's group.
            List<IPromise> sequence = new List<IPromise> {
                SpawnContentInLayout(InformationButton, InformationButton.Parameters),
                SpawnContentInLayout(Bookmark, Bookmark.Parameters),
                SpawnContentInLayout(BookmarkText, BookmarkText.Parameters),
                SpawnContentInLayout(Title, Title.Parameters),
                SpawnContentInLayout(ActionBar, ActionBar.Parameters),
                SpawnContentInLayout(Icon, Icon.Parameters),
                SpawnContentInLayout(IconButton, IconButton.Parameters),
                SpawnContentInLayout(Titles, title => GetTitleParameters(title.Parameters.Group)),
                SpawnContentInLayout(Texts, text => GetTextParameters(text.Parameters.Group))
            };

            // The corner icon appears only when a sprite id is set, and the progress bar only when
            // TotalTime is positive.
            if (!string.IsNullOrEmpty(IconCorner.Parameters.SpriteId)) {
                sequence.Add(SpawnContentInLayout(IconCorner, IconCorner.Parameters));
            }

            if (Progress.Parameters.TotalTime > 0) {
                sequence.Add(SpawnContentInLayout(Progress, Progress.Parameters));
            }

            return Promise.All(sequence);
        }

        /// <summary>
        /// When the tracker holds a player record for OwnerId, that player's profile icon is used.
        /// Otherwise a preset Sprite is kept, and if there is none the tile icon format is filled
        /// with the lowercased object type name.
        /// </summary>
        protected virtual void UpdateIconParameters() {
            Com.Elroria.Millennium.Protobuf.Player.Player player = Systems.Get<TrackerSystem>().Get<Com.Elroria.Millennium.Protobuf.Player.Player>(OwnerId);

            if (player != null) {
                Icon.Parameters.SpriteId = Systems.Get<PlayerProfileSystem>().GetSpriteIdByIconId(player.Icon);
            } else if (Icon.Parameters.Sprite == null) {
                Icon.Parameters.SpriteId = Prefabs.WorldMapTileIcon.Format(Model.WorldMapObjectType.ToString().ToLowerInvariant());
            }
        }

        protected virtual void UpdateTexts() {
            for (int i = 0; i < Titles.Count; ++i) {
                UpdateText(Titles[i], GetTitleParameters(Titles[i].Parameters.Group));
            }

            for (int j = 0; j < Texts.Count; ++j) {
                UpdateText(Texts[j], GetTextParameters(Texts[j].Parameters.Group));
            }
        }

        /// <summary>
        /// A label that is already spawned is updated in place; otherwise the slot is spawned with
        /// the parameters, and the returned promise is not awaited.
        /// </summary>
        protected void UpdateText(SlotContent labelSlotContent, LabelParameters parameters) {
            LabelWidget labelWidget = labelSlotContent.As<LabelWidget>();
            if (labelWidget != null) {
                labelWidget.UpdateData(parameters);
            } else {
                SpawnContentInLayout(labelSlotContent, parameters);
            }
        }

        /// <summary>
        /// Returns what As yields for the first entry whose group matches, or null when no entry
        /// matches.
        /// </summary>
        protected LabelWidget GetLabel(InfoBoxGroup infoBoxGroup, List<InfoBoxGroupSlotContent> texts) {
            for (int i = 0; i < texts.Count; ++i) {
                if (texts[i].Parameters.Group == infoBoxGroup) {
                    return texts[i].As<LabelWidget>();
                }
            }

            return null;
        }

        protected virtual LabelParameters GetTextParameters(InfoBoxGroup infoBoxGroup) {
            return WorldMapInfoBoxHelper.GetTextParameters(infoBoxGroup, Model);
        }

        protected virtual LabelParameters GetTitleParameters(InfoBoxGroup infoBoxGroup) {
            return WorldMapInfoBoxHelper.GetTitleParameters(infoBoxGroup);
        }

        protected virtual void UpdateButtonParameters() {
            // Clearing first keeps repeated calls from piling up duplicates; one parameter set is
            // added per Buttons entry, in the same order.
            ActionBar.Parameters.Buttons.Clear();

            for (int i = 0; i < Buttons.Count; ++i) {
                ActionBar.Parameters.Buttons.Add(GetButtonParameters(Buttons[i].Parameters.ButtonType));
            }
        }

        /// <summary>
        /// Pushes the rebuilt parameters into the spawned action bar, so the bar must already
        /// exist.
        /// </summary>
        protected virtual void UpdateButtons() {
            UpdateButtonParameters();
            ActionBar.As<MultilineActionBar>().UpdateData(ActionBar.Parameters);
        }

        protected virtual DefaultButtonParameters GetButtonParameters(InfoBoxButtonType buttonType) {
            return WorldMapInfoBoxHelper.GetButtonParameters(Model, buttonType);
        }

        /// <summary>
        /// Index i in Buttons maps to the i-th button of the action bar, because
        /// UpdateButtonParameters adds them in that order.
        /// </summary>
        protected DefaultButtonWidget GetButton(InfoBoxButtonType buttonType) {
            for (int i = 0; i < Buttons.Count; ++i) {
                if (Buttons[i].Parameters.ButtonType == buttonType) {
                    return ActionBar.As<MultilineActionBar>().GetButton(i);
                }
            }

            return null;
        }

        protected virtual void UpdateTitle() {
            DialogTitleBar dialogTitleBar = Title.As<DialogTitleBar>();

            if (dialogTitleBar != null) {
                // A localization id set on the title bar itself takes priority over the helper's
                // title for the Model.
                dialogTitleBar.SetTitle(dialogTitleBar.Model.LocId != null ? dialogTitleBar.Model.LocId.Text() : WorldMapInfoBoxHelper.GetTitle(Model));
            }
        }

        public override void OnInitialized() {
            base.OnInitialized();
            // The title is set only here, after initialization, since the title bar widget exists
            // only once it has been spawned.
            UpdateTitle();
        }

        protected virtual void OnIconButtonPressed() {
            if (OwnerId != 0) {
                Systems.Get<PlayerProfileSystem>().OpenPlayerProfileScreen(OwnerId);
            }
        }

        /// <summary>
        /// The box does not close itself; it sends CloseInfoBoxEvent and leaves the closing to
        /// whoever handles it.
        /// </summary>
        protected void OnCloseButton() {
            EventsManager.SendEvent(new CloseInfoBoxEvent());
        }
    }

    [Serializable]
    public class InfoBoxWidgetKeyValuePair : SerializedKeyValuePair<WorldMapObjectType, InfoBoxWidget> { }

    /// <summary>
    /// Serializable dictionary that maps each WorldMapObjectType to its InfoBoxWidget, built on the
    /// pair type above.
    /// </summary>
    [Serializable]
    public class InfoBoxWidgets : SerializedDictionary<InfoBoxWidgetKeyValuePair, WorldMapObjectType, InfoBoxWidget> { }
}
