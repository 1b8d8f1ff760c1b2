/*
 * Lists the file formats handled: HTML and PDF.
 */
namespace SytaTia.Models.Pcl.Types
{
    public enum FileType
    {
        Html,
        Pdf
    }
}
