/*
 * Master-detail shell page whose layout comes from XAML compiled at build time; the constructor
 * only loads that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Plugin.Iconize;
using SytaTia.XForms.Controls;
using SytaTia.XForms.Helpers;
using SytaTia.XForms.Services;
using SytaTia.XForms.ViewModels;
using ZXing.Mobile;

namespace SytaTia.XForms.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : MasterDetailPage
    {
        /// <summary>
        /// Preserve tells the linker to keep this constructor when unused code is stripped.
        /// </summary>
        [Preserve]
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
