/*
 * A selected cell gets its SelectedBackgroundColor, and deselecting restores its original
 * background. GetCellCore stores the native view, its starting background and whether its item is
 * the list's selected one. Each IsSelected change then flips that flag.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using CreditCardManager.Controls;
using System.ComponentModel;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportCell(typeof(ExtendedViewCell), typeof(CreditCardManager.Droid.Renderers.ExtendedViewCellRenderer))]

namespace CreditCardManager.Droid.Renderers
{
    public class ExtendedViewCellRenderer : ViewCellRenderer
    {
        View _cellCore;
        Drawable _unselectedBackground;
        bool _selected;

        protected override Android.Views.View GetCellCore(Xamarin.Forms.Cell item, Android.Views.View convertView, ViewGroup parent, Context context)
        {
            _cellCore = base.GetCellCore(item, convertView, parent, context);
            _selected = item.Parent is Xamarin.Forms.ListView list && list.SelectedItem != null && list.SelectedItem == item.BindingContext;
            // The original drawable is kept so that deselecting can put back exactly the
            // background the cell started with.
            _unselectedBackground = _cellCore.Background;
            return _cellCore;
        }

        protected override void OnCellPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            base.OnCellPropertyChanged(sender, args);

            if (args.PropertyName == "IsSelected")
            {
                // The flag starts at the item's selection in GetCellCore and flips on every
                // IsSelected notification, as those alternate between select and deselect.
                _selected = !_selected;

                if (_selected)
                {
                    // The sender must be an ExtendedViewCell so that its SelectedBackgroundColor
                    // can be read.
                    var formsCell = sender as ExtendedViewCell;
                    _cellCore.SetBackgroundColor(formsCell.SelectedBackgroundColor.ToAndroid());
                }
                else
                {
                    _cellCore.SetBackground(_unselectedBackground);
                }
            }
        }
    }
}
