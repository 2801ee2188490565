/*
 * Adds no members to WidgetParameters, so the header is configured only through its slots'
 * parameters.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class InformationDialogHeaderParameters : WidgetParameters 
    {
    }
}
