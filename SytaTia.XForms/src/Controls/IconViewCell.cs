/*
 * Row layout for ActionListView: a 48 by 48 icon column next to a label that fills the remaining
 * width, with Icon and Name bound from the row's data context.
 */
using Xamarin.Forms;
using Plugin.Iconize;

namespace SytaTia.XForms.Controls
{
    public class IconViewCell : ViewCell
    {
        public IconViewCell()
        {

            var grid = new Grid
            {
                Padding = 10,

                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(48, GridUnitType.Absolute) },
                    new ColumnDefinition { Width = GridLength.Star },
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(48, GridUnitType.Absolute) },
                }
            };

            var name = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
            };

            name.SetBinding(Label.TextProperty, "Name");

            // Icon is read as an Iconize key and drawn at size 24 in the app's primary colour; the
            // margin of 12 centres it in the 48 cell, since 12 + 24 + 12 = 48.
            var icon = new IconImage
            {
                Margin = 12,
                IconSize = 24,
                IconColor = App.PrimaryColor,
            };

            icon.SetBinding(IconImage.IconProperty, "Icon");

            grid.Children.Add(icon, 0, 0);
            grid.Children.Add(name, 1, 0);

            this.View = grid;
        }

    }
}
