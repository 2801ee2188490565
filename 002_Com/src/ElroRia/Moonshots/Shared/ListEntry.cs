/*
 * Base class for list entry widgets, plus a scroll position helper. ListEntry tracks its slot
 * index and selected state and uses them to tint an optional alternate background: the selected
 * colour first, otherwise even or odd by index. Entries raise Selected so that their list can run
 * single selection. EntryScrollData snapshots the world corners of an entry, its container and a
 * viewport, and turns them into the entry's position within the scrollable range.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Serialization;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public abstract class ListEntry<T> : Widget<T>, IListEntry where T : IWidgetModel, new()
    {
        [Tooltip("If not setted, no alternate background will be loaded in the slot")]
        [SerializeField] private EntryAlternateBackgroundConfig AlternateBackgroundConfig;
        [Tooltip("Only loaded if AlternateBackgroundConfig is setted")]
        [SerializeField] [SlotConstrain(typeof(ImageWidget))] [FormerlySerializedAs("BackgroundImage")]
        protected ImageSlotContent AlternateBackgroundImage;

        protected bool _isSelected;

        /// <summary>
        /// -1 until the list assigns a slot; in C#, -1 % 2 is -1, so an unplaced entry gets the odd
        /// colour.
        /// </summary>
        private int _index = -1;
        
        public event Action<IListEntry> Selected;

        protected bool IsSelected
        {
            get { return _isSelected; }
        }

        protected override IPromise InitializeData()
        {
            // The background slot is spawned only when a config asset is set.
            return AlternateBackgroundConfig != null ? SpawnContentInLayout(AlternateBackgroundImage, AlternateBackgroundImage.Parameters) : Promise.Resolved();
        }
        
        public override void OnInitialized()
        {
            base.OnInitialized();
            UpdateState();
        }
        
        public void OnIndexChanged(int index)
        {
            _index = index;
            UpdateState();
        }
        
        protected virtual void UpdateState()
        {
            ImageWidget image = AlternateBackgroundImage.As<ImageWidget>();
            if (image != null && AlternateBackgroundConfig != null)
            {
                // Example: index 0 gives Even and index 3 gives Odd; a selected entry shows
                // Selected whatever its index.
                image.SetColor(_isSelected ? AlternateBackgroundConfig.Selected : (_index % 2 == 0 ? AlternateBackgroundConfig.Even : AlternateBackgroundConfig.Odd));
            }
        }

        protected override IPromise OnDataChanged()
        {
            ApplyParameters(Model);
            UpdateState();
            return base.OnDataChanged();
        }
        
        public void OnSelectedChanged(bool state)
        {
            _isSelected = state;
            UpdateState();
        }

        /// <summary>
        /// Raises Selected with this entry; EntryListBase subscribes to it and then calls
        /// OnSelectedChanged on every entry.
        /// </summary>
        protected void RaiseSelected()
        {
            if (Selected != null)
            {
                Selected(this);
            }
        }
    }

    public class EntryScrollData
    {
        /// <summary>
        /// The corner arrays follow GetWorldCorners order, so index 0 is bottom-left and index 2 is
        /// top-right.
        /// </summary>
        private readonly Vector3[] _viewportCorners = new Vector3[4];
        private readonly Vector3[] _entryCorners = new Vector3[4];
        private readonly Vector3[] _containerCorners = new Vector3[4];

        public EntryScrollData(RectTransform rectTransform)
        {
            EntryRectTransform = rectTransform;
            // Corners are captured here, not when GetRelativeYPos runs, so layout changes after
            // construction are not seen.
            EntryRectTransform.GetWorldCorners(_entryCorners);
        }

        public RectTransform EntryRectTransform { get; private set; }

        public RectTransform ContainerRectTransform { get; private set; }

        public RectTransform ViewportRectTransform { get; private set; }

        public EntryScrollData SetContainer(RectTransform rectTransform)
        {
            ContainerRectTransform = rectTransform;
            ContainerRectTransform.GetWorldCorners(_containerCorners);
            return this;
        }

        public EntryScrollData SetViewport(RectTransform rectTransform)
        {
            ViewportRectTransform = rectTransform;
            ViewportRectTransform.GetWorldCorners(_viewportCorners);
            return this;
        }

        public float GetRelativeYPos()
        {
            float viewportHeight = _viewportCorners[2].y - _viewportCorners[0].y;
            float containerHeight = _containerCorners[2].y - _containerCorners[0].y;
            float distanceToTopBorder = _containerCorners[2].y - _entryCorners[2].y;
            // Distance from the container top to the entry top, over the scrollable range.
            // Example: a 1000 container, a 400 viewport, and an entry top 300 below the container
            // top give 0.5.
            return distanceToTopBorder / (containerHeight - viewportHeight);
        }
    }
}
