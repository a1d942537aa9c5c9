/*
 * Stands in for Telerik UI for Xamarin's Input assembly (not served by any registry here):
 * RadEntry is an Entry whose watermark is its placeholder, RadButton is a Button, and BorderStyle
 * holds an entry's border settings.
 */
using Xamarin.Forms;

namespace Telerik.XamarinForms.Input
{
    public class RadEntry : Entry
    {
        public static readonly BindableProperty WatermarkTextColorProperty =
            BindableProperty.Create(nameof(WatermarkTextColor), typeof(Color), typeof(RadEntry), Color.Default);

        public static readonly BindableProperty PaddingProperty =
            BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(RadEntry), default(Thickness));

        public string WatermarkText
        {
            get { return Placeholder; }
            set { Placeholder = value; }
        }

        public Color WatermarkTextColor
        {
            get { return (Color)GetValue(WatermarkTextColorProperty); }
            set { SetValue(WatermarkTextColorProperty, value); }
        }

        public Thickness Padding
        {
            get { return (Thickness)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }

        public BorderStyle BorderStyle { get; set; }
    }

    public class RadButton : Button
    {
    }

    public class BorderStyle : BindableObject
    {
        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(BorderStyle), Color.Default);

        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        public double CornerRadius { get; set; }
        public Thickness BorderThickness { get; set; }
    }
}
