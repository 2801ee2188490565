/*
 * Pairs a battle participant type with the localization key for it.
 */
using Com.Elroria.Millennium.Protobuf.Military;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Config
{
    [System.Serializable]
    public class BattleParticipantLocaConfig
    {
        public ParticipantType ParticipantType;

        public LocalizationKey LocId;
    }
}
