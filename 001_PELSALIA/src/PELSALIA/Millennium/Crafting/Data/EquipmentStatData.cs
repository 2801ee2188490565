/*
 * Pairs one stat id with its value; IsBoosted is not set by the constructor and starts false.
 */
namespace PELSALIA.Millennium.Crafting.Data
{
    public class EquipmentStatData
    {
        public int StatId;
        public double StatValue;
        public bool IsBoosted;

        public EquipmentStatData(int statId, double statValue)
        {
            StatId = statId;
            StatValue = statValue;
        }
    }
 }
