using Xamarin.Forms;

namespace SytaTia.XForms.Controls
{
    /// <summary>
    /// A label whose text is HTML; the head's HtmlLabelRenderer formats it.
    /// </summary>
    public class HtmlLabel : Label
    {
    }
}
