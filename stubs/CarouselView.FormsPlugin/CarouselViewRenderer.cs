// Stand-in for CarouselView.FormsPlugin's Android renderer: the app uses Forms' own CarouselView,
// so only the Init the Elnolio head calls is here.
namespace CarouselView.FormsPlugin.Android
{
    public static class CarouselViewRenderer
    {
        public static void Init()
        {
        }
    }
}
