/*
 * Compiled-XAML content view that makes itself its own binding context, so its markup can bind
 * directly to the bindable ImageHeightRequest property.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleNor.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FavoritoItemView : ContentView
    {
        /// <summary>
        /// Defaults to 0.0 and flows one-way.
        /// </summary>
        public static readonly BindableProperty ImageHeightRequestProperty = BindableProperty.Create(
            nameof(ImageHeightRequest), typeof(double), typeof(FavoritoItemView), 0.0, BindingMode.OneWay);
        public double ImageHeightRequest
        {
            get { return (double)GetValue(ImageHeightRequestProperty); }
            set { SetValue(ImageHeightRequestProperty, value); }
        }

        public FavoritoItemView()
        {
            InitializeComponent();
            // Replaces any inherited binding context, so XAML bindings resolve against this view.
            BindingContext = this;
        }
    }
}
