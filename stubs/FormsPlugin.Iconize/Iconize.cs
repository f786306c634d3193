/*
 * Stand-in for Plugin.Iconize and FormsPlugin.Iconize: icon-font controls named by icon keys such
 * as "fa-credit-card". Nothing is drawn; the controls keep their icon, colour and size.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace FormsPlugin.Iconize
{
    public class IconNavigationPage : NavigationPage
    {
        public IconNavigationPage(Page root) : base(root) { }
    }

    public class IconToolbarItem : ToolbarItem
    {
        public static readonly BindableProperty IconColorProperty = BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(IconToolbarItem), Color.Default);
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(IconToolbarItem), true);

        public Color IconColor
        {
            get => (Color)GetValue(IconColorProperty);
            set => SetValue(IconColorProperty, value);
        }

        public bool IsVisible
        {
            get => (bool)GetValue(IsVisibleProperty);
            set => SetValue(IsVisibleProperty, value);
        }
    }

    public class IconButton : Button
    {
    }

    public class IconImage : Image
    {
        public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(string), typeof(IconImage), null);
        public static readonly BindableProperty IconColorProperty = BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(IconImage), Color.Default);
        public static readonly BindableProperty IconSizeProperty = BindableProperty.Create(nameof(IconSize), typeof(float), typeof(IconImage), 0f);

        public string Icon
        {
            get => (string)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        public Color IconColor
        {
            get => (Color)GetValue(IconColorProperty);
            set => SetValue(IconColorProperty, value);
        }

        public float IconSize
        {
            get => (float)GetValue(IconSizeProperty);
            set => SetValue(IconSizeProperty, value);
        }
    }
}

namespace FormsPlugin.Iconize.Droid
{
    public static class IconControls
    {
        public static int IconColorAttribute { get; private set; }
        public static int IconColorDisabledAttribute { get; private set; }

        public static void Init(int iconColorAttribute, int iconColorDisabledAttribute)
        {
            IconColorAttribute = iconColorAttribute;
            IconColorDisabledAttribute = iconColorDisabledAttribute;
        }
    }
}

namespace Plugin.Iconize
{
    public interface IIconModule
    {
        string FontPath { get; }
    }

    public static class Iconize
    {
        public static List<IIconModule> Modules { get; } = new List<IIconModule>();

        public static void With(IIconModule module)
        {
            if (!Modules.Exists(m => m.GetType() == module.GetType()))
                Modules.Add(module);
        }
    }
}

namespace Plugin.Iconize.Fonts
{
    /// <summary>
    /// Only the font path is kept in this stub, while the library's module also maps icon keys such
    /// as fa-credit-card to characters of that font.
    /// </summary>
    public sealed class FontAwesomeModule : IIconModule
    {
        public string FontPath => "iconize-fontawesome.ttf";
    }
}
