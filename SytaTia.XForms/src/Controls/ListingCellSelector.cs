/*
 * Chooses a cell template per listing row: ActivityCell when the item has a background URL,
 * otherwise ActivityCellSmall.
 */
using Xamarin.Forms;
using System;
using SytaTia.Models.Std.ViewModels;
namespace SytaTia.XForms.Controls
{
	public class ListingCellSelector : DataTemplateSelector
	{
		public DataTemplate ActivityCell { get; set; }
		public DataTemplate ActivityCellSmall { get; set; }

		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
            // The cast requires items to be ListingListViewItem; a null or empty URL counts as
            // missing.
            if (String.IsNullOrEmpty(((ListingListViewItem)item).BackgroundUrlWidthHeight))
            {
                return ActivityCellSmall;

            }
            return ActivityCell;
            }
    }
}
