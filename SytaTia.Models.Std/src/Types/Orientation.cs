/*
 * Four compass directions, in clockwise order starting at North.
 */
namespace SytaTia.Models.Std.Types
{
    public enum Orientation
    {
        North,  
        East,
        South,
        West
    }
}
