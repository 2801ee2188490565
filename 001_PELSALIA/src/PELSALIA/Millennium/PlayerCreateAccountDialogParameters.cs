/*
 * Dialog parameters that say whether closing may send a registration query and whether the
 * register button shows.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class PlayerCreateAccountDialogParameters : DialogParameters
    {
        public bool TryRegisterOnClose;
        public bool ShowRegisterButton = true;
    }
}
