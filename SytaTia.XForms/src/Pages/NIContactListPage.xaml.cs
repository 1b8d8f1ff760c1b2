/*
 * Code-behind for a compiled XAML page whose constructor only builds the page from its markup.
 */
using SytaTia.XForms.Behaviors;
using Xamarin.Forms.Xaml;

namespace SytaTia.XForms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NIContactListPage
    {
        public NIContactListPage()
        {
            // Named XAML elements stay null until this call creates them.
            InitializeComponent();
        }
    }
}
