/*
 * Shows one treasure in the prospecting list: a quality-based title, a hint, a loot preview and a
 * locate button. InitializeData builds the child parameters and spawns the children. OnDataChanged
 * rebuilds the parameters and pushes them into the title, hint and loot children that already
 * exist. The title and the loot both read Model.WorldMapObject.UnrevealedTreasureData, so the
 * model must carry unrevealed treasure data. The locate button runs the model's callback, closes
 * the prospecting manager and moves the map to the treasure.
 */
using System;
using PELSALIA.Millennium;
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Millenium.WorldMap.Metadata;
using ElroRia.Millenium;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Random = System.Random;
using ElroRia.Millenium.WorldMap.Prospecting;
using ElroRia.Millenium.Prospecting.RevealedItemList;

namespace ElroRia.Millenium.Prospecting.RevealedItemList
{
    public class ProspectingTreasureEntry : ListEntry<ProspectingItemEntryModel>
    {
        [SerializeField]
        [SlotConstrain(typeof(ProspectingHintWidget))]
        private ProspectingHintSlotContent _hintWidget;

        [SerializeField]
        [SlotConstrain(typeof(DefaultButtonWidget))]
        private DefaultButtonSlotContent _locateButton;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _title;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _lootTitle;

        [SerializeField]
        [SlotConstrain(typeof(TreasureLoot))]
        private SlotContent _treasureLoot;

        /// <summary>
        /// The fallback title text, used when the level-and-quality id has no match in the
        /// metadata.
        /// </summary>
        [SerializeField]
        private LocalizationKey _unknownKey;

        [SerializeField]
        private LocalizationKey _titleKey;

        /// <summary>
        /// The title looks its entry up in this serialized metadata, not in ProspectingSystem's
        /// metadata, which the model uses.
        /// </summary>
        [NotNull]
        [SerializeField]
        private ProspectingMetadata _prospectingMetadata;

        private ProspectingSystem _prospectingSystem;



        protected override void Awake()
        {
            _prospectingSystem = Systems.Get<ProspectingSystem>();
            base.Awake();
        }

        protected override IPromise InitializeData()
        {
            UpdateComponentsParameters();
            // The action must be set before the button is spawned below.
            _locateButton.Parameters.Action = OnGoToButtonPressed;

            return Promise.All(base.InitializeData(),
                SpawnContentInLayout(_hintWidget, _hintWidget.Parameters),
                SpawnContentInLayout(_title, _title.Parameters),
                SpawnContentInLayout(_locateButton, _locateButton.Parameters),
                SpawnContentInLayout(_lootTitle, _lootTitle.Parameters),
                SpawnContentInLayout(_treasureLoot, GetTreasureLootParameters()));
        }

        protected override IPromise OnDataChanged()
        {
            UpdateComponentsParameters();
            UpdateComponentsData();
            return base.OnDataChanged();
        }

        private void UpdateComponentsParameters()
        {
            var levelAndQualityWodId = Model.WorldMapObject.UnrevealedTreasureData.LevelAndQualityWodId;
            // Array.Find returns null when no entry has this id, which leads to the unknown title.
            var levelAndQualityModel = Array.Find(_prospectingMetadata.TreasureLevelsAndQualities, levelAndQuality => levelAndQuality.Id == levelAndQualityWodId);

            if (levelAndQualityModel != null)
            {
                var localizationSystem = Systems.Get<MillenniumLocalizationSystem>();
                var affixes = Systems.Get<IAffixesHolder>().Affixes;
                var affix = affixes.VeinQuality;
                // Formats the quality through the VeinQuality affix, localizes that text and
                // inserts it into the title key.
                _title.Parameters.LocalizedText = _titleKey.Text(localizationSystem.Text(affix.Format(levelAndQualityModel.Quality)));
            }
            else
            {
                _title.Parameters.LocalizedText = _titleKey.Text(_unknownKey);
            }

            UpdateHintParameters();
        }

        /// <summary>
        /// Only the hint, title and loot are pushed again. The locate button and the loot title
        /// keep the parameters they were spawned with.
        /// </summary>
        private void UpdateComponentsData()
        {
            _hintWidget.As<ProspectingHintWidget>().UpdateData(_hintWidget.Parameters);
            _title.As<LabelWidget>().UpdateData(_title.Parameters);
            _treasureLoot.As<TreasureLoot>().UpdateData(GetTreasureLootParameters());
        }

        private LootBaseParameters GetTreasureLootParameters()
        {
            // A new parameter set is built on each call from the unrevealed treasure's
            // level-and-quality id.
            return new LootBaseParameters().Set(null, Model.WorldMapObject.UnrevealedTreasureData.LevelAndQualityWodId, true);
        }

        /// <summary>
        /// Order: the model's callback runs first, then the prospecting manager is closed, then the
        /// map is moved to the entry's coordinates.
        /// </summary>
        private void OnGoToButtonPressed()
        {
            if (Model.GoToButtonCallback != null)
            {
                Model.GoToButtonCallback();
            }

            EventsManager.SendEvent(new CloseProspectingManagerEvent());
            EventsManager.SendEvent(new ChangeWorldMapPositionEvent().Set(Model.WorldMapCoords));
        }

        private void UpdateHintParameters()
        {
            _hintWidget.Parameters.ItemType = Model.ObjectType;
            // For an unrevealed treasure this is the same id the title is looked up with.
            _hintWidget.Parameters.QualityColor = _prospectingSystem.GetTreasureQualityColor(Model.ScannedLevelAndQualityWodId);
            _hintWidget.Parameters.ObjectName = Systems.Get<WorldMapSystem>().FindWorldMapObjectWodById(Model.WodId).Name;
            // The hint is shown as unknown when the level string from the unrevealed data is null
            // or empty.
            _hintWidget.Parameters.Unknown = string.IsNullOrEmpty(_prospectingSystem.GetUnrevealedObjectData(Model.WorldMapObject).Level);
        }
    }
}
