/*
 * Renders one row of the prospecting list from a ProspectingRevealedItemEntryModel: a hint icon
 * tinted by quality, a name with its level, a status text, a resource amount and a locate button.
 * InitializeData fills each slot's parameters from the model and spawns all slots together. It
 * then sets visibility and status colour once the widgets exist. ApplyParameters later rewrites
 * the same texts, colours and hint directly on the spawned widgets for a new model. Dispose
 * restores the visibility and colour that ConfigureButtons changed.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Millenium.WorldMap.Prospecting;
using ElroRia.Moonshots.Shared;
using System;

namespace ElroRia.Millenium.Prospecting.RevealedItemList
{
    /// <summary>
    /// ElroRia.Millenium.Prospecting.RevealedItemList.ProspectingRevealedItemEntry
    /// </summary>
    public class ProspectingRevealedItemEntry : ListEntry<ProspectingRevealedItemEntryModel>
    {
        /// <summary>
        /// Status text colours that ConfigureButtons uses only for revealed entries: negative when
        /// the model reports IsOccupied, positive otherwise.
        /// </summary>
        [UnityEngine.SerializeField]
        protected ColorReference _positiveTextColor;

        [UnityEngine.SerializeField]
        protected ColorReference _negativeTextColor;

        [UnityEngine.SerializeField]
        protected ColorReference _neutralColorReference;

        /// <summary>
        /// Receives the quality colour, level text and formatted icon asset name in both
        /// InitializeData and ApplyParameters.
        /// </summary>
        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(Millenium.WorldMap.Prospecting.ProspectingHintWidget))]
        private ProspectingHintSlotContent _hintWidget;

        [SlotConstrain(typeof(LabelWidget))]
        [UnityEngine.SerializeField]
        private LabelSlotContent _itemName;

        [SlotConstrain(typeof(LabelWidget))]
        [UnityEngine.SerializeField]
        private LabelSlotContent _itemStatusLabel;

        [SlotConstrain(typeof(LabelWidget))]
        [UnityEngine.SerializeField]
        private LabelSlotContent _itemStatusDisplay;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        private ImageSlotContent _amountIcon;

        [SlotConstrain(typeof(LabelWidget))]
        [UnityEngine.SerializeField]
        private LabelSlotContent _amountDisplay;

        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(ExpandingButton))]
        private ExpandingButtonSlotContent _locateButton;

        /// <summary>
        /// Indexed by the numeric value of the model's ObjectType in GetStatusString; a type whose
        /// value is at or beyond the array length shows _unclaimedKey instead.
        /// </summary>
        [UnityEngine.SerializeField]
        private LocalizationKey[] _statusStringKeys;

        [UnityEngine.SerializeField]
        private LocalizationKey _unclaimedKey;

        [UnityEngine.SerializeField]
        private LocalizationKey _veinLevelKey;

        [UnityEngine.SerializeField]
        private LocalizationKey _salvageKey;

        [UnityEngine.SerializeField]
        private LocalizationKey _unknownObjectKey;

        public ProspectingRevealedItemEntry()
            : base()
        {
        }

        /// <summary>
        /// Parameters are filled before SpawnContentInLayout so that each slot spawns with its
        /// final text and hint data.
        /// </summary>
        protected override IPromise InitializeData()
        {
            _itemName.Parameters.Text = GetLabelDisplayString();
            _itemStatusDisplay.Parameters.Text = GetStatusString();

            ColorReference qualityColor = null;

            // Treasure uses its level-and-quality entry directly. Veins use their scanned quality
            // entry when one is set (id above 0) and otherwise fall back to the richness colour,
            // the same choice ApplyParameters makes.
            if (Model.ObjectType == ProspectingHintType.TREASURE)
            {
                qualityColor = Systems.Get<ProspectingSystem>().GetTreasureQualityColor(Model.ScannedLevelAndQualityWodId);
            }
            else
            {
                qualityColor = Model.ScannedLevelAndQualityWodId > 0 ? Systems.Get<ProspectingSystem>().GetVeinQualityColor(Model.ScannedLevelAndQualityWodId) : Systems.Get<ProspectingSystem>().GetVeinRichnessColor(Model.RichnessWodId);
            }

            ItemWod itemWod = Systems.Get<WorldMapSystem>().FindWorldMapObjectWodById(Model.WodId);

            _hintWidget.Parameters.QualityColor = qualityColor;
            // GetLevel yields -1 when its config lookup finds nothing, and that is shown here as
            // "?".
            _hintWidget.Parameters.LevelDisplay = Model.GetLevel() != -1 ? Model.GetLevel().ToString() : "?";
            // FindWorldMapObjectWodById must return an item for Model.WodId, since its Name is
            // read without a null check.
            string assetName = itemWod.Name;
            _hintWidget.Parameters.IconAssetName = Systems.Get<PELSALIA.Millennium.IAffixesHolder>().Affixes.Icon.Format(assetName);

            _locateButton.Parameters.Action = GoToButtonPressed;

            // Unrevealed entries leave the amount text as it was; ConfigureButtons hides the
            // amount label and icon for them anyway.
            if (Model.isRevealed == true)
            {
                _amountDisplay.Parameters.Text = "" + Model.VeinCurrentResourceAmount;
            }

            // ConfigureButtons runs only after every slot has spawned, because it reaches the
            // widgets through As<>.
            return Promise.All(base.InitializeData(),
                                SpawnContentInLayout(_hintWidget, _hintWidget.Parameters),
                                SpawnContentInLayout(_itemName, _itemName.Parameters),
                                SpawnContentInLayout(_itemStatusLabel, _itemStatusLabel.Parameters),
                                SpawnContentInLayout(_itemStatusDisplay, _itemStatusDisplay.Parameters),
                                SpawnContentInLayout(_amountIcon, _amountIcon.Parameters),
                                SpawnContentInLayout(_amountDisplay, _amountDisplay.Parameters),
                                SpawnContentInLayout(_locateButton, _locateButton.Parameters)
                ).Then(ConfigureButtons);
        }

        /// <summary>
        /// Treasure always uses the salvage key with the level, even -1. Both vein types use the
        /// vein level key, with "?" for a level of 0 or -1. Any other type gets the unknown-object
        /// text.
        /// </summary>
        private string GetLabelDisplayString()
        {
            int level = Model.GetLevel();
            switch (Model.ObjectType)
            {
                case ProspectingHintType.TREASURE:
                    return _salvageKey.Text(level);

                case ProspectingHintType.VEIN_SCANNED:
                    return level > 0 ? _veinLevelKey.Text(level) : _veinLevelKey.Text("?");

                case ProspectingHintType.VEIN_UNOCCUPIED:
                    return level > 0 ? _veinLevelKey.Text(level) : _veinLevelKey.Text("?");

                default:
                    return _unknownObjectKey.Text();
            }
        }

        /// <summary>
        /// Example: with three status keys, a type whose numeric value is 2 reads
        /// _statusStringKeys[2], while a value of 3 falls back to _unclaimedKey.
        /// </summary>
        private string GetStatusString()
        {
            string output = _unclaimedKey.Text();
            int index = (int)Model.ObjectType;
            if (_statusStringKeys.Length > index)
            {
                output = _statusStringKeys[index].Text();
            }

            return output;
        }

        /// <summary>
        /// Shows the amount label and icon only for revealed entries; unrevealed entries keep a
        /// white status text.
        /// </summary>
        private void ConfigureButtons()
        {
            _amountDisplay.As<LabelWidget>().Visible = Model.isRevealed;
            _amountIcon.As<ImageWidget>().Visible = Model.isRevealed;
            UnityEngine.Color output = UnityEngine.Color.white;

            if (Model.isRevealed)
            {
                output = Model.IsOccupied ? _negativeTextColor.Value : _positiveTextColor.Value;
            }

            _itemStatusDisplay.As<LabelWidget>().SetColor(output);
        }

        /// <summary>
        /// Moves the world map to the entry by sending a ChangeWorldMapPositionEvent with the
        /// model's stored coordinates.
        /// </summary>
        private void GoToButtonPressed()
        {
            UnityEngine.Debug.Log("GoTo Pressed");

            WorldMapCoordinates coordinates = Model.WorldMapCoords;
            EventsManager.SendEvent(new ChangeWorldMapPositionEvent().Set(coordinates));
        }

        /// <summary>
        /// Updates an already spawned entry in place. base.ApplyParameters runs first so that Model
        /// holds the new parameters before any text, colour or hint is derived from it.
        /// </summary>
        public override void ApplyParameters(ProspectingRevealedItemEntryModel parameters)
        {
            base.ApplyParameters(parameters);

            _itemName.As<LabelWidget>().SetText(GetLabelDisplayString());
            _itemStatusDisplay.As<LabelWidget>().SetText(GetStatusString());
            // Unrevealed entries get an empty amount text, so the amount from a previous model
            // does not stay visible.
            _amountDisplay.As<LabelWidget>().SetText("" + (Model.isRevealed ? "" + Model.VeinCurrentResourceAmount : ""));
            ConfigureButtons();

            ItemWod itemWod = Systems.Get<WorldMapSystem>().FindWorldMapObjectWodById(Model.WodId);

            ProspectingSystem prospectingSystem = Systems.Get<ProspectingSystem>();
            ColorReference qualityColor = null;
            switch (Model.ObjectType)
            {
                case ProspectingHintType.TREASURE:
                    qualityColor = prospectingSystem.GetTreasureQualityColor(Model.ScannedLevelAndQualityWodId);
                    break;

                default:
                    qualityColor = Model.ScannedLevelAndQualityWodId > 0 ? prospectingSystem.GetVeinQualityColor(Model.ScannedLevelAndQualityWodId) : prospectingSystem.GetVeinRichnessColor(Model.RichnessWodId);
                    break;
            }

            string assetName = itemWod.Name;

            // A fresh parameter object also sets HintType, which InitializeData does not assign;
            // colour and level follow the same rules as there.
            _hintWidget.As<ProspectingHintWidget>().ApplyParameters(new ProspectingHintParameters
            {
                HintType = Model.ObjectType,
                QualityColor = qualityColor,

                IconAssetName = Systems.Get<PELSALIA.Millennium.IAffixesHolder>().Affixes.Icon.Format(assetName),

                LevelDisplay = Model.GetLevel() != -1 ? Model.GetLevel().ToString() : "?"
            });
        }

        /// <summary>
        /// Before base disposal, resets the amount label and icon to visible and the status colour
        /// to white, undoing ConfigureButtons.
        /// </summary>
        public override void Dispose()
        {
            _amountDisplay.As<LabelWidget>().Visible = true;
            _amountIcon.As<ImageWidget>().Visible = true;
            _itemStatusDisplay.As<LabelWidget>().SetColor(UnityEngine.Color.white);
            base.Dispose();
        }
    }
}
