// Stand-in for FFImageLoading (Xamarin.FFImageLoading.Forms and .Transformations): a Forms view that
// holds the image source and options the pages set; nothing is downloaded.
using System.Collections.Generic;
using Xamarin.Forms;

namespace FFImageLoading.Work
{
    public interface ITransformation
    {
    }
}

namespace FFImageLoading.Transformations
{
    public class RoundedTransformation : FFImageLoading.Work.ITransformation
    {
        public double Radius { get; set; }
        public double BorderSize { get; set; }
        public string BorderHexColor { get; set; }
    }
}

namespace FFImageLoading.Forms
{
    public class CachedImage : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(CachedImage));
        public static readonly BindableProperty AspectProperty = BindableProperty.Create(nameof(Aspect), typeof(Aspect), typeof(CachedImage), Aspect.AspectFit);

        [TypeConverter(typeof(ImageSourceConverter))]
        public ImageSource Source { get => (ImageSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public Aspect Aspect { get => (Aspect)GetValue(AspectProperty); set => SetValue(AspectProperty, value); }
        /// <summary>
        /// DownsampleToViewSize, the placeholders, BitmapOptimizations and Transformations are
        /// plain properties here, so XAML bindings to them do not take effect, whereas
        /// FFImageLoading defines them as bindable properties.
        /// </summary>
        public bool DownsampleToViewSize { get; set; }
        [TypeConverter(typeof(ImageSourceConverter))]
        public ImageSource LoadingPlaceholder { get; set; }
        [TypeConverter(typeof(ImageSourceConverter))]
        public ImageSource ErrorPlaceholder { get; set; }
        public bool? BitmapOptimizations { get; set; }
        public List<FFImageLoading.Work.ITransformation> Transformations { get; set; } = new List<FFImageLoading.Work.ITransformation>();
    }
}

namespace FFImageLoading.Forms.Platform
{
    public static class CachedImageRenderer
    {
        public static void Init(bool? enableFastRenderer)
        {
        }
    }
}

namespace FFImageLoading
{
    public interface IImageService
    {
        void InvalidateMemoryCache();
    }

    public class ImageService : IImageService
    {
        public static IImageService Instance { get; } = new ImageService();

        public void InvalidateMemoryCache() { }
    }
}
