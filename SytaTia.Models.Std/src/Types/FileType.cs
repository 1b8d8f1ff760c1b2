/*
 * Kinds of file output: HTML or PDF.
 */
namespace SytaTia.Models.Std.Types
{
    public enum FileType
    {
        Html,
        Pdf
    }
}
