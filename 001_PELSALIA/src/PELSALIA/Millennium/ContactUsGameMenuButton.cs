/*
 * Menu button whose lock state is simply the serialized Locked flag.
 */
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class ContactUsGameMenuButton : GameMenuButtonSerializable
    {
        public override bool IsLocked { get { return Locked; } }
    }
}
