/*
 * Turns a bound collection of Hyperlink values into a tappable list of icon rows and opens the
 * link that is tapped. Whenever Links is set, OnLinksPropertyChanged rebuilds ItemsSource as
 * ActionListEntry rows. IconViewCell renders each row through its Name and Icon bindings. Tapping
 * a row clears the selection and passes the entry's Href to the device to open.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using SytaTia.Models.Std.Base;
using SytaTia.Models.Std.Types;

using Xamarin.Forms;

namespace SytaTia.XForms.Controls
{
    /// <summary>
    /// One display row built from a Hyperlink; IconViewCell binds to Name and Icon by these
    /// property names, so renaming them breaks the cell.
    /// </summary>
    internal class ActionListEntry
    {
        public string Name { get; set; }

        public string Icon { get; set; }

        public Uri Href { get; set; }
    }

    internal class ActionListView : ListView
    {
        public static readonly BindableProperty LinksProperty =
            BindableProperty.Create("Links",
                typeof(IEnumerable<Hyperlink>),
                typeof(ActionListView),
                defaultValue: null,
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: OnLinksPropertyChanged);

        public ObservableCollection<Hyperlink> Links
        {
            get { return (ObservableCollection<Hyperlink>)GetValue(LinksProperty); }
            set { SetValue(LinksProperty, value); }
        }

        /// <summary>
        /// Maps a link type to an icon key for the row's IconImage; any type not listed falls back
        /// to the same generic link icon as Website.
        /// </summary>
        private static string GetIcon(HyperlinkType type)
        {
            switch (type)
            {
                case HyperlinkType.Facebook:
                    return "fa-facebook";
                case HyperlinkType.GooglePlus:
                    return "fa-google-plus-official";
                case HyperlinkType.Twitter:
                    return "fa-twitter";
                case HyperlinkType.Website:
                    return "md-link";
                case HyperlinkType.Email:
                    return "md-mail";
                case HyperlinkType.YouTube:
                    return "fa-youtube-square";
                default:
                    return "md-link";
            }
        }

        /// <summary>
        /// Rebuilds the rows from scratch on every new value and drops links that have an empty
        /// title or no Href. A null value leaves the previous rows in place.
        /// </summary>
        private static void OnLinksPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as ActionListView;

            if (newValue != null)
            {
                IEnumerable<Hyperlink> links = newValue as IEnumerable<Hyperlink>;

                var items = new List<ActionListEntry>();

                foreach (var l in links)
                {
                    if (!string.IsNullOrEmpty(l.Title) && l.Href != null)
                    {
                        items.Add(new ActionListEntry
                        {
                            Name = l.Title,
                            Icon = GetIcon(l.Type),
                            Href = l.Href
                        });
                    }
                }

                view.ItemsSource = items;
            }
        }

        public ActionListView()
        {
            this.ItemTemplate = new DataTemplate(typeof(IconViewCell));
            this.HasUnevenRows = true;
            this.ItemSelected += ActionListView_ItemSelected;
        }

        /// <summary>
        /// Clearing SelectedItem lets the same row be tapped again; the clear raises this handler
        /// once more with a null item, which the guard returns on. On WinPhone nothing is opened.
        /// </summary>
        private void ActionListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var baseView = sender as ActionListView;
            var selectedItem = e.SelectedItem as ActionListEntry;

            if (baseView == null || baseView.IsEnabled == false || baseView.IsRefreshing == true || selectedItem == null)
            {
                return;
            }

            baseView.SelectedItem = null;


            if (Device.OS != TargetPlatform.WinPhone)
            {
                if (selectedItem.Href == null)
                {
                    return;
                }

                Device.OpenUri(selectedItem.Href);
            }
        }
    }
}
