/*
 * Defines the data shown by a prospecting hint and the widget that displays it. The slot content
 * wraps a default parameter object so it can be serialized. The widget refreshes on initialization
 * and on every data change. It picks an icon by formatting the object name with either the unknown
 * affix or the normal affix, loads a background sprite into the quality image, and tints that
 * image with the quality color.
 */
namespace ElroRia.Millenium.WorldMap.Prospecting
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;
    using TMPro;
    using ElroRia.Moonshots.Shared;
    using ElroRia.Millenium.Prospecting;
    using ElroRia.Millenium.Prospecting.RevealedItemList;

    public class ProspectingHintParameters : IWidgetModel
    {
        public ColorReference QualityColor;
        public ProspectingItemType ItemType;
        public string ObjectName;
        public bool Unknown;
    }

    [Serializable]
    public class ProspectingHintSlotContent : SlotContent
    {
        public ProspectingHintParameters Parameters = new ProspectingHintParameters();
    }

    public class ProspectingHintWidget : Widget<ProspectingHintParameters>
    {
        [SerializeField]
        private ImageMoonshots _quality;
        [SerializeField]
        private ImageMoonshots _icon;

        [SerializeField]
        private PELSALIA.Millennium.Affix _iconAffix;
        [SerializeField]
        private PELSALIA.Millennium.Affix _iconBackgroundAffix;
        [SerializeField]
        private PELSALIA.Millennium.Affix _iconUnknownAffix;

        protected override IPromise InitializeData()
        {
            UpdateComponents();
            // Initialization resolves right away and does not wait for the sprite loads started in
            // UpdateComponents.
            return Promise.Resolved();
        }

        protected override IPromise OnDataChanged()
        {
            UpdateComponents();
            return base.OnDataChanged();
        }

        private void UpdateComponents()
        {
            // The tint is applied immediately so the quality image is coloured while the sprites
            // are still loading.
            _quality.color = Model.QualityColor.Value;
            var iconAffix = Model.Unknown ? _iconUnknownAffix : _iconAffix;
            AssetProvider.GetSpriteAndSet(iconAffix.Format(Model.ObjectName), _icon);
            // The tint is applied again once the background sprite has been set, reading Model at
            // that moment, so it matches the current model even if the data changed while loading.
            AssetProvider.GetSpriteAndSet(_iconBackgroundAffix.Format(Model.ObjectName), _quality).Then(_ =>
            {
                _quality.color = Model.QualityColor.Value;
            });
        }
    }
}
