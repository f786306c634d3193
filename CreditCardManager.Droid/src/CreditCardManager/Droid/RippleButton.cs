/*
 * The round button of a PIN pad key; a click raises OnClick.
 */
using System;
using Android.Content;
using Android.Widget;

namespace CreditCardManager.Droid
{
    public class RippleButton : Button
    {
        public RippleButton(Context context) : base(context)
        {
            Click += (sender, args) => OnClick?.Invoke(this, args);
        }

        public event EventHandler OnClick;
    }
}
