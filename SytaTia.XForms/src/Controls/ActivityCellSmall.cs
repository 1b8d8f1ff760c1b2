/*
 * Builds the cell in code and binds each label by property name to the row's data, so it fits any
 * row that has ItemType, Title and Summary, such as CardViewModel.
 */
using Xamarin.Forms;

namespace SytaTia.XForms.Controls
{
    /// <summary>
    /// Card cell without an image: item type, title and summary.
    /// </summary>
    public class ActivityCellSmall : ViewCell
    {
        public ActivityCellSmall()
        {
            var itemType = new Label { FontSize = 11, TextColor = Color.Gray };
            itemType.SetBinding(Label.TextProperty, "ItemType");
            var title = new Label { FontAttributes = FontAttributes.Bold };
            title.SetBinding(Label.TextProperty, "Title");
            // A long summary is cut at its end instead of wrapping.
            var summary = new Label { LineBreakMode = LineBreakMode.TailTruncation };
            summary.SetBinding(Label.TextProperty, "Summary");
            View = new CardView
            {
                Content = new StackLayout { Padding = 10, Children = { itemType, title, summary } }
            };
        }
    }
}
