/*
 * Fallback handler for item types that have no dedicated handler; its generic argument ItemWod
 * makes its ItemType the key that WodIdInfoProvider uses as its default. Both the name and the
 * icon come from the item's entry in AllWodsMetadata, formatted with the shared affixes.
 */
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.WodIdInfo.Handlers
{
    public sealed class DefaultWodHandler : ItemWodHandler<ItemWod>
    {
        [SerializeField, NotNull] private AllWodsMetadata _allWodData;

        public const string UnknowSprite = "Unknown";

        public override string GetName(int itemId)
        {
            _allWodData.AllWodsDictionary.TryGetValue(itemId, out IItemWod entryInfo);
            // An id missing from the metadata gives a null name, while the icon below falls back
            // to the UnknowSprite sprite.
            return entryInfo == null ? null : Affixes.Name.Format(entryInfo.Name);
        }

        public override object GetIconWidgetParameters(int itemId, object originalData)
        {
            _allWodData.AllWodsDictionary.TryGetValue(itemId, out IItemWod entryInfo);
            return new ImageParameters
            {
                SpriteId = entryInfo == null
                    ? UnknowSprite
                    : Affixes.Icon.Format(entryInfo.Name),
                PreserveAspect = true,
                FillCenter = true
            };
        }

        public override long GetOwnedAmmount(int itemId)
        {
            return 0;
        }
    }
}
