using Xamarin.Forms;

namespace ObleNor.Renderers
{
    /// <summary>
    /// A web view that loads the address given in Uri.
    /// </summary>
    public class CustomWebView : WebView
    {
        public static readonly BindableProperty UriProperty =
            BindableProperty.Create(nameof(Uri), typeof(string), typeof(CustomWebView), null,
                propertyChanged: (bindable, oldValue, newValue) => ((CustomWebView)bindable).Source = (string)newValue);

        public string Uri
        {
            get { return (string)GetValue(UriProperty); }
            set { SetValue(UriProperty, value); }
        }
    }
}
