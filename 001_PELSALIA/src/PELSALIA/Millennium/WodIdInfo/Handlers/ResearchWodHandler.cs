/*
 * Research handler. The name and icon come from the research system by id, and the owned amount is
 * 1 when the player owns that research level and 0 otherwise, so it acts as a yes-or-no flag.
 */
using ElroRia.Millenium.Research;
using ElroRia.Millenium.Research.Metadata;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.WodIdInfo.Handlers
{
    public sealed class ResearchWodHandler : ItemWodHandler<ResearchWod, ResearchSystem>
    {
        public override string GetName(int itemId)
        {
            return System.GetResearchName(itemId);
        }

        public override object GetIconWidgetParameters(int itemId, object originalData)
        {
            return new ImageParameters
            {
                SpriteId = System.GetResearchIcon(itemId),
                PreserveAspect = true,
                FillCenter = true
            };
        }

        public override long GetOwnedAmmount(int itemId)
        {
            return System.DoesPlayerOwnResearchLevel(itemId) ? 1 : 0;
        }
    }
}
