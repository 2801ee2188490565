/*
 * Builds the display data for an occupation report mail from its details. It exposes a hero flag,
 * a one-element hero widget parameter list and the troop list. The hero and troop lists are built
 * on first read and then cached for later reads.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using PELSALIA.Millennium;
using ElroRia.Millenium.Hero;
using ElroRia.Millenium.Mail;
using ElroRia.Millenium.Mail.Widgets;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail
{
    /// <summary>
    /// Occupation report mail
    /// </summary>
    public sealed class MailOccupationReportData : MailReportData<OccupationReport>
    {
        private List<object> _heroParameters;

        private List<object> _units;

        public MailOccupationReportData(ReportMail mailData, Category category) : base(mailData, category)
        {
        }

        /// <summary>
        /// A hero is present only when the details carry a non-empty hero name.
        /// </summary>
        public override bool HasHero => !string.IsNullOrEmpty(Details.HeroName);

        public override List<object> HeroParameters
        {
            get
            {
                // Built once. It always holds exactly one widget parameter object, even when
                // HasHero is false.
                if (_heroParameters == null)
                {
                    _heroParameters = new List<object>();
                    // A HeroVisualWodId of -1 leaves the icon null instead of asking HeroSystem
                    // for a portrait.
                    MailReportHeroWidgetParameters configData = new MailReportHeroWidgetParameters
                    {
                        HeroIconSpriteId = Details.HeroVisualWodId == -1 ? null : Systems.Get<HeroSystem>().GetHeroPortrait(Details.HeroVisualWodId),
                        HeroLevel = Details.HeroLevel,
                        HeroName = Details.HeroName
                    };

                    _heroParameters.Add(configData);
                }

                return _heroParameters;
            }
        }

        /// <summary>
        /// Assigns the cache inside the ?? expression, so GetTroopsData runs only on the first
        /// read.
        /// </summary>
        public override List<object> UnitsList => _units ?? (_units = GetTroopsData(Details.Troops, Systems.Get<UnitsSystem>()));
    }
}
