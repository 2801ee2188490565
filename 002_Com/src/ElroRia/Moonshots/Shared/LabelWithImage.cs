/*
 * Composite widget that spawns or updates an ImageWidget and a LabelWidget in its layout from
 * LabelWithImageParameters, then tunes the HorizontalLayoutGroup and LayoutElement. The model's
 * shortcut SpriteId, Text and TextKey are first written into the child parameter objects. Those
 * objects come from the model when set, else from the serialized slots. Init and data changes
 * share InitOrUpdate, which waits for every child promise before PostInit.
 */
namespace ElroRia.Moonshots.Shared
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class LabelWithImage : Widget<LabelWithImageParameters>
    {
        /// <summary>
        /// The model's own child parameters win; otherwise the slot's serialized ones are used and
        /// edited in place by UpdateParams.
        /// </summary>
        protected ImageParameters ImageParameters => Model.ImageParameters ?? Image.Parameters;
        protected LabelParameters LabelParameters => Model.LabelParameters ?? Label.Parameters;

        /// <summary>
        /// The layout group's original padding and spacing, captured once so a model without
        /// overrides puts them back.
        /// </summary>
        private bool _defaultsSet;
        private RectOffset _defaultPadding;
        private int _defaultSpacing;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Image;

        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent Label;

        protected override IPromise InitializeData()
        {
            return InitOrUpdate();
        }

        protected void UpdateParams()
        {
            // A null SpriteId keeps the one already set; an empty string is copied and then counts
            // as no image below.
            ImageParameters.SpriteId = Model.SpriteId ?? ImageParameters.SpriteId;

            if (!string.IsNullOrEmpty(Model.Text))
            {
                LabelParameters.Text = Model.Text;
            }

            LabelParameters.LocId = Model.TextKey ?? LabelParameters.LocId;
        }

        protected IPromise InitOrUpdate()
        {
            UpdateParams();

            var promises = new List<IPromise>();

            // With a sprite id, an existing child image is shown and updated, or a new one is
            // spawned; without one, the image slot is disposed.
            if (!string.IsNullOrEmpty(ImageParameters.SpriteId))
            {
                var imageWidget = Image.As<ImageWidget>();

                if (imageWidget != null)
                {
                    imageWidget.Visible = true;
                    promises.Add(imageWidget.UpdateData(ImageParameters));
                }
                else
                {
                    promises.Add(SpawnContentInLayout(Image, ImageParameters));
                }
            }
            else
            {
                Image.Dispose();
            }

            // The label is only updated or spawned when it has a key or text; otherwise it is left
            // as it was, not disposed.
            if (LabelParameters.LocId != null || !string.IsNullOrEmpty(LabelParameters.Text))
            {

                var labelWidget = Label.As<LabelWidget>();

                if (labelWidget != null)
                {
                    promises.Add(labelWidget.UpdateData(LabelParameters));
                }
                else
                {
                    promises.Add(SpawnContentInLayout(Label, LabelParameters));
                }
            }

            // PostInit waits until every child update or spawn resolves, so the children it
            // touches exist.
            return Promise.All(promises).Then(PostInit);
        }

        private void GetDefaults(HorizontalLayoutGroup horizontalLayoutGroup)
        {
            // Only the first call records values, so later overrides are never taken for defaults.
            if (!_defaultsSet)
            {
                _defaultPadding = horizontalLayoutGroup.padding;
                // The cast truncates, e.g. a spacing of 7.5 is stored and restored as 7.
                _defaultSpacing = (int)horizontalLayoutGroup.spacing;
            }

            _defaultsSet = true;
        }

        protected void PostInit()
        {
            var horizontalLayoutGroup = _layoutInstance.GetComponent<HorizontalLayoutGroup>();
            if (horizontalLayoutGroup != null)
            {
                GetDefaults(horizontalLayoutGroup);
                horizontalLayoutGroup.padding = Model.Padding ?? _defaultPadding;
                // Spacing of -1, the default, or lower keeps the original spacing; 0 or more
                // overrides it.
                horizontalLayoutGroup.spacing = Model.Spacing > -1 ? Model.Spacing : _defaultSpacing;
            }

            var imageWidget = Image.As<ImageWidget>();

            if (imageWidget != null)
            {
                // The child image keeps its aspect ratio while here; Dispose turns this off again
                // before base.Dispose runs.
                imageWidget.SetPreserveAspect(true);
            }

            // Needs a LayoutElement on this GameObject; the model's width, 1 by default, becomes
            // its flexible width.
            GetComponent<LayoutElement>().flexibleWidth = Model.LayoutElementWidth;
        }

        public override void Dispose()
        {
            var imageWidget = Image.As<ImageWidget>();
            if (imageWidget != null)
            {
                imageWidget.SetPreserveAspect(false);
            }

            base.Dispose();
        }

        protected override IPromise OnDataChanged()
        {
            return InitOrUpdate();
        }
    }
}
