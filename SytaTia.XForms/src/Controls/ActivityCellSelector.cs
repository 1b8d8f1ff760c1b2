/*
 * Chooses a list cell template for each item: ActivityCell when it has an image URL, otherwise the
 * smaller ActivityCellSmall.
 */
using System;
using Xamarin.Forms;
using SytaTia.Models.Std.ViewModels;
namespace SytaTia.XForms.Controls
{
	public class ActivityCellSelector : DataTemplateSelector
	{
		public DataTemplate ActivityCell { get; set; }
		public DataTemplate ActivityCellSmall { get; set; }

		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			// The cast requires every item to be a CardViewModel; null and empty URLs both select
			// the small cell.
			if (String.IsNullOrEmpty(((CardViewModel)item).ImageUrl))
			{
                return ActivityCellSmall;

            }
            return ActivityCell;
            }
    }
}
