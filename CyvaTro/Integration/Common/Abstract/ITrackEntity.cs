/*
 * Contract exposing two read-only strings: a target entity id and a display prefix.
 */
namespace CyvaTro.Integration.Common.Abstract
{
    public interface ITrackEntity
    {
        string TargetEntityId { get; }

        string DisplayPrefix { get; }
    }
}
