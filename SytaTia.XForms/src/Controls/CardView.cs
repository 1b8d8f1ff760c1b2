using Xamarin.Forms;

namespace SytaTia.XForms.Controls
{
    /// <summary>
    /// White card with a small margin, the frame of every list cell.
    /// </summary>
    public class CardView : Frame
    {
        public CardView()
        {
            Padding = 0;
            Margin = new Thickness(10, 5);
            HasShadow = true;
            BackgroundColor = Color.White;
        }
    }
}
