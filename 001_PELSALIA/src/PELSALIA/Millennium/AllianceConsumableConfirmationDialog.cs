/*
 * Consumable confirmation dialog that uses the base behavior unchanged, with the base parameter
 * type.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class AllianceConsumableConfirmationDialog : 
        AllianceConsumableConfirmationDialogBase<AllianceConsumableConfirmationDialogParameters>
    {
        
    }
}
