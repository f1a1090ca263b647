using Xamarin.Forms;

namespace ObleNor.Renderers
{
    /// <summary>
    /// A view cell whose platform renderer paints the selected row with SelectedItemBackgroundColor.
    /// </summary>
    public class TransparentViewCell : ViewCell
    {
        public static readonly BindableProperty SelectedItemBackgroundColorProperty =
            BindableProperty.Create(nameof(SelectedItemBackgroundColor), typeof(Color), typeof(TransparentViewCell), Color.Default);

        public Color SelectedItemBackgroundColor
        {
            get { return (Color)GetValue(SelectedItemBackgroundColorProperty); }
            set { SetValue(SelectedItemBackgroundColorProperty, value); }
        }
    }
}
