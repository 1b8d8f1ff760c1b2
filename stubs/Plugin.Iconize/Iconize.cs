// Stand-in for Plugin.Iconize (Xam.Plugin.Iconize and its font modules): icon modules map keys to
// glyphs; IconImage and IconButton carry the icon key the pages set.
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Plugin.Iconize
{
    public interface IIcon
    {
        string Key { get; }
        char Character { get; }
    }

    public class Icon : IIcon
    {
        public Icon(string key, char character)
        {
            Key = key;
            Character = character;
        }

        public string Key { get; }
        public char Character { get; }
    }

    public static class Extensions
    {
        public static void Add(this IList<IIcon> list, string key, char character) => list.Add(new Icon(key, character));
    }

    public interface IIconModule
    {
        string FontFamily { get; }
        IEnumerable<IIcon> Keys { get; }
    }

    public abstract class IconModule : IIconModule
    {
        protected IconModule(string fontFamily, string fontName, string fontPath, IEnumerable<IIcon> icons)
        {
            FontFamily = fontFamily;
            FontName = fontName;
            FontPath = fontPath;
            Keys = icons.ToList();
        }

        public string FontFamily { get; }
        public string FontName { get; }
        public string FontPath { get; }
        public IEnumerable<IIcon> Keys { get; }
    }

    public static class Iconize
    {
        public static IList<IIconModule> Modules { get; } = new List<IIconModule>();

        public static IconizeInitializer With(IIconModule module) => new IconizeInitializer().With(module);

        public class IconizeInitializer
        {
            public IconizeInitializer With(IIconModule module)
            {
                Modules.Add(module);
                return this;
            }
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
