/*
 * Parameters for battle-result details in a mail report, with two color references and the
 * leader's hero, hero-equipment and research boost lists taken from Details; a slot content type
 * wraps them so a serialized slot can hold them. Every computed property reads through
 * Details.LeaderData, so Details must be set before any of them is used.
 */
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mail;
using ElroRia.Moonshots.Shared;
using Object = System.Object;

namespace ElroRia.Millenium.Mail.Widgets
{
    [Serializable]
    public class MailBattleResultsDetailsParameters : WidgetParameters
    {
        public MailReportBattleDetailsData Details;
        
        public ColorReference BackgroundColor;
        public ColorReference TypeBackgroundColor;
        
        public MailReportBattleDetailsIndividualData LeaderData => Details.LeaderData;
        public bool HasHero => LeaderData.HasHero;
        public List<Object> HeroBoosts => LeaderData.HeroBoosts;
        public List<Object> HeroEquipmentBoosts => LeaderData.HeroEquipmentBoosts;
        
        /// <summary>
        /// The two hero flags need a hero and a non-null list; the research flag below needs only a
        /// non-null list.
        /// </summary>
        public bool HasHeroBoosts => LeaderData.HasHero && HeroBoosts!=null;
        public bool HasHeroEquipmentBoosts => LeaderData.HasHero && HeroEquipmentBoosts!=null;
        public bool HasResearchBoosts => LeaderData.ResearchBoosts!=null;
        public List<Object> ResearchBoosts => LeaderData.ResearchBoosts;
    }

    [Serializable]
    public class MailBattleResultsDetailsSlotContent : SlotContent
    {
        public MailBattleResultsDetailsParameters Parameters;
    }
}
