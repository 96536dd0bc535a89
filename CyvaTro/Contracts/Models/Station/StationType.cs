/*
 * Two station editions with explicit values: Pro is 0 and Lite is 1.
 */
namespace CyvaTro.Contracts.Models.Station;

public enum StationType
{
    Pro = 0,
    Lite = 1
}
