/*
 * Returns the requirement type string for a requirement WOD ID.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IRequirementBalanceData
    {
        string GetRequirementTypeById(int requirementWodId);
    }
}
