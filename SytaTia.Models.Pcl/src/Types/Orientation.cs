/*
 * The four compass directions, with North as the default value.
 */
namespace SytaTia.Models.Pcl.Types
{
    public enum Orientation
    {
        North,
        East,
        South,
        West
    }
}
