/*
 * Gives entity types a shared read-only long Id.
 */
namespace MIMENIX.Database.TrackItParameter.Tables
{
    public interface IEntityWithId
    {
        long Id { get; }
    }
}
