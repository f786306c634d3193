/*
 * Stand-in for Android.Views, Android.Widget and Android.Graphics: native views as plain objects
 * that keep the properties set on them (background, tint, text, size), so renderers can be read
 * back. Nothing is drawn.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.StandIn;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b, int a) { R = (byte)r; G = (byte)g; B = (byte)b; A = (byte)a; }

        public byte A { get; }
        public byte R { get; }
        public byte G { get; }
        public byte B { get; }

        public static Color Transparent => new Color(0, 0, 0, 0);

        public static Color Argb(int a, int r, int g, int b) => new Color(r, g, b, a);

        public int ToArgb() => (A << 24) | (R << 16) | (G << 8) | B;

        public override string ToString() => $"#{A:X2}{R:X2}{G:X2}{B:X2}";
    }

    public static class PorterDuff
    {
        public enum Mode { Clear = 0, Src = 1, SrcAtop = 9, Multiply = 13 }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public Color? ColorFilter { get; private set; }
        /// <summary>
        /// The mode is ignored and only the colour is kept; Android blends the drawable with the
        /// colour using the mode.
        /// </summary>
        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = color;
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; }
    }

    /// <summary>A background drawn from a drawable resource id.</summary>
    public class ResourceDrawable : Drawable
    {
        public ResourceDrawable(int resourceId) { ResourceId = resourceId; }
        public int ResourceId { get; }
    }
}

namespace Android.Views
{
    [Flags]
    public enum GravityFlags { NoGravity = 0, Left = 3, Right = 5, Top = 48, Bottom = 80, CenterVertical = 16, CenterHorizontal = 1, Center = 17 }

    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; Background = new Graphics.Drawables.Drawable(); }

        public Context Context { get; }
        public Content.Res.Resources Resources => Context?.Resources ?? AndroidSystem.Current.Resources;
        public Graphics.Drawables.Drawable Background { get; set; }
        public Content.Res.ColorStateList BackgroundTintList { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public ViewGroup Parent { get; internal set; }

        public event EventHandler Click;

        public void SetBackgroundColor(Graphics.Color color) => Background = new Graphics.Drawables.ColorDrawable(color);
        public void SetBackground(Graphics.Drawables.Drawable background) => Background = background;
        public void SetBackgroundResource(int resid) => Background = new Graphics.Drawables.ResourceDrawable(resid);

        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => children[index];

        /// <summary>
        /// A child with no layout parameters is added with null ones; Android's ViewGroup generates
        /// default parameters for it instead.
        /// </summary>
        public void AddView(View child) => AddView(child, child.LayoutParameters);

        /// <summary>
        /// Nothing checks whether the child already has a parent. Android throws in that case,
        /// while here the child ends up listed in both groups.
        /// </summary>
        public void AddView(View child, LayoutParams layoutParams)
        {
            child.LayoutParameters = layoutParams;
            child.Parent = this;
            children.Add(child);
        }

        public void RemoveAllViews()
        {
            children.ForEach(c => c.Parent = null);
            children.Clear();
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }
    }
}

namespace Android.Widget
{
    using Android.Views;

    public class TextView : View
    {
        public TextView(Context context) : base(context) { }

        public string Text { get; set; }
        public float TextSize { get; set; }
        public Android.Util.ComplexUnitType TextSizeUnit { get; private set; } = Android.Util.ComplexUnitType.Sp;
        public GravityFlags Gravity { get; set; }
        public int Width { get; private set; }
        public int Height { get; private set; }

        /// <summary>
        /// The size is kept as given, together with its unit; Android converts it to pixels, and
        /// its TextSize then reads back that pixel value.
        /// </summary>
        public void SetTextSize(Android.Util.ComplexUnitType unit, float size)
        {
            TextSizeUnit = unit;
            TextSize = size;
        }

        public void SetWidth(int pixels) => Width = pixels;
        public void SetHeight(int pixels) => Height = pixels;
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public GravityFlags Gravity { get; set; }
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    public sealed class Toast : Java.Lang.Object
    {
        Toast(string text) { Text = text; }
        public string Text { get; }
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
        public void Show() => AndroidSystem.Current.Toasts.Add(Text);
    }
}
