/*
 * A spacer widget whose height comes from its parameters and is applied to a LayoutElement on the
 * same object.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
    public class EmptyPlaceholderParameters : IWidgetModel
    {
        public float Height;
    }
    
    public class EmptyPlaceholderWidget : Widget<EmptyPlaceholderParameters>
    {
        protected override IPromise InitializeData()
        {
            // GetComponent requires a LayoutElement on this object; without one, this line fails.
            GetComponent<LayoutElement>().preferredHeight = Model.Height;
            return Promise.Resolved();
        }
    }
}
