/*
 * Item ID with a settable double Quantity, also exposed as long IntegerQuantity and double
 * RationalQuantity.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IQuantityItemWod
    {
        int Id { get; }

        double Quantity { get; set; }

        long IntegerQuantity { get; }

        double RationalQuantity { get; }
    }
}
