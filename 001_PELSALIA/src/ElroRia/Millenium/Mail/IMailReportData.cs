/*
 * Exposes a report mail's parts: its protobuf header and configuration, the equipment, and untyped
 * object lists for resources, items, units and hero parameters, whose elements callers must cast.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Equipment;
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Millenium.Mail.Config;

namespace ElroRia.Millenium.Mail
{
    public interface IMailReportData
    {
        ReportMail Header { get; }

        List<object> ResourceList { get; }

        List<object> AdditionalResourceList { get; }

        List<object> ItemsList { get; }

        bool HasHero { get; }

        List<object> UnitsList { get; }
        
        List<object> HeroParameters { get; }

        Equipment Equipment { get; }

        ReportConfig Configuration { get; }

        bool HasDetails { get; }
    }
}
