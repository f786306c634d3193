/*
 * Stand-in for ProgressRing.Forms.Plugin: a progress bar drawn as a ring; it keeps its thickness and
 * colours. Nothing is drawn.
 */
using Xamarin.Forms;

namespace ProgressRingControl.Forms.Plugin
{
    /// <summary>
    /// Only stores the three values; nothing draws the ring here, unlike the plugin, whose renderer
    /// paints it.
    /// </summary>
    public class ProgressRing : ProgressBar
    {
        public static readonly BindableProperty RingThicknessProperty = BindableProperty.Create(nameof(RingThickness), typeof(double), typeof(ProgressRing), 5.0);
        public static readonly BindableProperty RingBaseColorProperty = BindableProperty.Create(nameof(RingBaseColor), typeof(Color), typeof(ProgressRing), Color.Gray);
        public static readonly BindableProperty RingProgressColorProperty = BindableProperty.Create(nameof(RingProgressColor), typeof(Color), typeof(ProgressRing), Color.Accent);

        public double RingThickness
        {
            get => (double)GetValue(RingThicknessProperty);
            set => SetValue(RingThicknessProperty, value);
        }

        public Color RingBaseColor
        {
            get => (Color)GetValue(RingBaseColorProperty);
            set => SetValue(RingBaseColorProperty, value);
        }

        public Color RingProgressColor
        {
            get => (Color)GetValue(RingProgressColorProperty);
            set => SetValue(RingProgressColorProperty, value);
        }
    }
}
