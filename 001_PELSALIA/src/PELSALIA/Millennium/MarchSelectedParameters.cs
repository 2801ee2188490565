/*
 * Widget parameters that carry a selected March and a string widget id.
 */
namespace PELSALIA.Millennium
{
    using Com.Elroria.Millennium.Protobuf.Marches;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;

    public class MarchSelectedParameters : WidgetParameters
    {
        public March March;
        public string WidgetId;
    }
}
