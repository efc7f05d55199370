/*
 * Adds an unsigned 64-bit, read-write UniqueId key to IPoco records.
 */
namespace PetaPoco
{
    public interface IAutoIncrementKeyPoco : IPoco
    {
        ulong UniqueId { get; set; }
    }
}
