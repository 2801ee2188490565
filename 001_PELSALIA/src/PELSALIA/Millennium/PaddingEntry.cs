/*
 * Spacer widget whose parameters set a LayoutElement's preferred width and height, applied on the
 * first data setup and again on every data change.
 */
using ElroRia.Moonshots.Millenium.Buildings;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
    [BindParameters(typeof(PaddingEntry))]
    [System.Serializable]
    public class PaddingEntryParameters : WidgetParameters
    {
        public float PreferredWidth;
        public float PreferredHeight;
    }
}

namespace PELSALIA.Millennium
{
    [DialogWidgetRootPath("ScheduledEvents/PaddingEntry")]
    [ScreenWidgetParameterConstrain(typeof(PaddingEntryParameters))]
    [System.Serializable]
    public class PaddingEntry : Widget<PaddingEntryParameters>
    {
        [SerializeField] private LayoutElement _layoutElement;

        protected override IPromise InitializeData()
        {
            ApplyParameters(Model);
            return Promise.Resolved();
        }

        public override void ApplyParameters(PaddingEntryParameters parameters)
        {
            // Only positive sizes are applied, and zero or a negative value leaves the
            // LayoutElement's current preferred size in place, so each axis can be set on its own.
            // For example, width 40 and height 0 changes only the width.
            if (Model.PreferredWidth > 0.0f)
            {
                _layoutElement.preferredWidth = Model.PreferredWidth;
            }

            if (Model.PreferredHeight > 0.0f)
            {
                _layoutElement.preferredHeight = Model.PreferredHeight;
            }
        }

        protected override IPromise OnDataChanged()
        {
            ApplyParameters(Model);
            return base.OnDataChanged();
        }
    }
}
