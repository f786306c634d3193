/*
 * Stand-in for the renderer bases of Xamarin.Forms.Platform.Android. A renderer is a native view
 * group that takes a Forms element through SetElement, hears its property changes and keeps the
 * native control it makes; the native controls are the plain views of the Android stand-in.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public interface IVisualElementRenderer : IRegisterable
    {
        VisualElement Element { get; }
        global::Android.Views.View View { get; }
        void SetElement(VisualElement element);
    }

    public abstract class VisualElementRenderer<TElement> : ViewGroup, IVisualElementRenderer where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context) : base(context) { }

        protected VisualElementRenderer() : base(Forms.Context) { }

        public TElement Element { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;

        public global::Android.Views.View View => this;

        void IVisualElementRenderer.SetElement(VisualElement element) => SetElement((TElement)element);

        public void SetElement(TElement element)
        {
            var oldElement = Element;
            if (oldElement != null)
                oldElement.PropertyChanged -= ElementPropertyChanged;
            Element = element;
            if (element != null)
                element.PropertyChanged += ElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, element));
        }

        void ElementPropertyChanged(object sender, PropertyChangedEventArgs e) => OnElementPropertyChanged(sender, e);

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView>
        where TView : Xamarin.Forms.View where TNativeView : global::Android.Views.View
    {
        protected ViewRenderer(Context context) : base(context) { }

        protected ViewRenderer() { }

        public TNativeView Control { get; private set; }

        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
            RemoveAllViews();
            AddView(control, new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent));
        }
    }

    public class FormsEditText : EditText
    {
        public FormsEditText(Context context) : base(context) { }
    }

    public class EntryRenderer : ViewRenderer<Entry, FormsEditText>
    {
        public EntryRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null && Control == null)
                SetNativeControl(new FormsEditText(Context));
            // The text is copied only when the element is set; later changes to Text, colours or
            // fonts do not reach the native control here, unlike the Forms renderer.
            if (Control != null)
                Control.Text = e.NewElement?.Text;
        }
    }

    public class PickerRenderer : ViewRenderer<Picker, EditText>
    {
        public PickerRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            base.OnElementChanged(e);
            // Tapping this control opens no picker dialog here; Forms opens a list dialog from
            // which the user chooses an item.
            if (e.NewElement != null && Control == null)
                SetNativeControl(new EditText(Context));
        }
    }

    public class DatePickerRenderer : ViewRenderer<DatePicker, EditText>
    {
        public DatePickerRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<DatePicker> e)
        {
            base.OnElementChanged(e);
            // No date dialog opens on tap here, and the date is never written into the control,
            // unlike Forms.
            if (e.NewElement != null && Control == null)
                SetNativeControl(new EditText(Context));
        }
    }

    public class PageRenderer : VisualElementRenderer<Page>
    {
        public PageRenderer(Context context) : base(context) { }

        public PageRenderer() { }
    }

    public class CellRenderer : IRegisterable
    {
        public Cell Cell { get; private set; }
        public global::Android.Views.View NativeView { get; private set; }

        public global::Android.Views.View GetCell(Cell item, global::Android.Views.View convertView, ViewGroup parent, Context context)
        {
            Cell = item;
            item.PropertyChanged += (sender, args) => OnCellPropertyChanged(sender, args);
            NativeView = GetCellCore(item, convertView, parent, context);
            return NativeView;
        }

        /// <summary>
        /// Returns an empty view group; the Forms cell renderers build native rows that show the
        /// cell's text, switches or content.
        /// </summary>
        protected virtual global::Android.Views.View GetCellCore(Cell item, global::Android.Views.View convertView, ViewGroup parent, Context context) =>
            new ViewGroup(context);

        protected virtual void OnCellPropertyChanged(object sender, PropertyChangedEventArgs args) { }

        /// <summary>The list adapter tells the cell that the user selected or deselected its row.</summary>
        internal void NotifySelectionChanged() => OnCellPropertyChanged(Cell, new PropertyChangedEventArgs("IsSelected"));
    }

    /// <summary>
    /// Adds nothing to the base, so a ViewCell gets an empty native row here; Forms builds the row
    /// from the cell's View.
    /// </summary>
    public class ViewCellRenderer : CellRenderer
    {
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self) =>
            new global::Android.Graphics.Color((int)(self.R * 255), (int)(self.G * 255), (int)(self.B * 255), (int)(self.A * 255));
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    public abstract class ViewRenderer<TView, TNativeView> : Xamarin.Forms.Platform.Android.ViewRenderer<TView, TNativeView>
        where TView : Xamarin.Forms.View where TNativeView : global::Android.Views.View
    {
        protected ViewRenderer(Context context) : base(context) { }

        protected ViewRenderer() { }
    }
}
