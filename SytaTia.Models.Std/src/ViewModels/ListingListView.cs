/*
 * Builds one page of a listing list. Every source row is counted into Count, but only the
 * skip/take window is wrapped as ListingListViewItem rows. A filter is kept only when it offers at
 * least one non-null value. The parameterless constructor gives an empty list with no banner.
 */
using SytaTia.Models.Std.Types;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SytaTia.Models.Std.ViewModels;

namespace SytaTia.Models.Std.ViewModels
{
    public class ListingListView
    {
        public ListingListView()
        {
            Items = new ObservableCollection<ListingListViewItem>();
            Filter = new ObservableCollection<Filter>();
        }

        public ObservableCollection<ListingListViewItem> Items { get; set; }
        public ActivityStreamViewModel Stream { get; set; }
        public ObservableCollection<Filter> Filter { get; set; }
        public Banner Banner { get; set; }
        public bool ShowBanner { get; set; }
        public int Count { get; set; }

        public ListingListView(IEnumerable<ListingSimpleViewModel> listingSimpleList, IEnumerable<Filter> filter, string appId, int take = 20, int skip = 0)
        {
            Items = new ObservableCollection<ListingListViewItem>();
            Filter = new ObservableCollection<Filter>();

            // Count is the total before paging: with 45 rows, skip 40 and take 20, Count is 45
            // while Items holds only rows 41 to 45.
            int count = listingSimpleList.ToList().Count;
            Count = count;

            this.Banner = null;

            foreach (var item in listingSimpleList.Skip(skip).Take(take))
            {
                Items.Add(new ListingListViewItem(item, appId));
            }

            if (filter != null)
            {
                foreach (var item in filter)
                {
                    // A filter whose Value list is empty, or holds only nulls such as [null,
                    // null], is not added.
                    if (item.Value.Count() > 0)
                    {
                        if (item.Value.Any(i => i != null))
                        {
                            Filter.Add(item);
                        }
                    }
                }
            }
        }
    }
}
