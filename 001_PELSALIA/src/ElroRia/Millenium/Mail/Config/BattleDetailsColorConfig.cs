/*
 * Main and supporter colors for battle details; both fields are left out of JSON serialization.
 */
using Newtonsoft.Json;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Config
{
    [System.Serializable]
    public class BattleDetailsColorConfig
    {
        [JsonIgnore]
        public ColorReference MainColor;

        [JsonIgnore]
        public ColorReference SupporterColor;
    }
}
