/*
 * Carries the hero visual id for the 3D model widget. Set stores the id and returns the same
 * object for chaining.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hero.UI.Widgets
{
    public class HeroProfile3DModelWidgetParameters : IWidgetModel
    {
        public int ProfileModelId;

        public HeroProfile3DModelWidgetParameters Set(int model)
        {
            ProfileModelId = model;
            return this;
        }
    }
}
