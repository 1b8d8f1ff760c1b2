// Stand-in for Plugin.Iconize (Xam.Plugin.Iconize and its font modules): the heads' icon modules
// are taken and no font is drawn; IconImage and IconButton carry the icon key the pages set.
using System.Collections.Generic;
using Xamarin.Forms;

namespace Plugin.Iconize
{
    public interface IIcon
    {
    }

    public static class Extensions
    {
        /// <summary>A font's glyph under its key: the headless phone draws no fonts, so none is kept.</summary>
        public static void Add(this IList<IIcon> list, string key, char character)
        {
        }
    }

    public abstract class IconModule
    {
        protected IconModule(string fontFamily, string fontName, string fontPath, IEnumerable<IIcon> icons)
        {
        }
    }

    public static class Iconize
    {
        public static IconizeInitializer With(IconModule module) => new IconizeInitializer();

        public class IconizeInitializer
        {
            public IconizeInitializer With(IconModule module) => this;
        }
    }

    public class IconImage : Image
    {
        public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(string), typeof(IconImage));
        public static readonly BindableProperty IconColorProperty = BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(IconImage), Color.Default);
        public static readonly BindableProperty IconSizeProperty = BindableProperty.Create(nameof(IconSize), typeof(double), typeof(IconImage), -1.0);

        public string Icon { get => (string)GetValue(IconProperty); set => SetValue(IconProperty, value); }
        public Color IconColor { get => (Color)GetValue(IconColorProperty); set => SetValue(IconColorProperty, value); }
        public double IconSize { get => (double)GetValue(IconSizeProperty); set => SetValue(IconSizeProperty, value); }
    }

    public class IconButton : Button
    {
    }
}

namespace Plugin.Iconize.Fonts
{
    public sealed class MaterialModule : IconModule
    {
        public MaterialModule() : base("Material Icons", "MaterialIcons-Regular", "iconize-material.ttf", new List<IIcon>()) { }
    }

    public sealed class FontAwesomeBrandsModule : IconModule
    {
        public FontAwesomeBrandsModule() : base("Font Awesome 5 Brands", "FontAwesome5Brands-Regular", "iconize-fontawesome-brands.ttf", new List<IIcon>()) { }
    }
}
