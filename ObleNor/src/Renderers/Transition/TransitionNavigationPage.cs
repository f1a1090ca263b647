/*
 * A NavigationPage carrying a bindable transition choice, which is Fade unless set otherwise. Both
 * constructors just pass through, so apart from this property the page behaves like
 * NavigationPage.
 */
using Xamarin.Forms;

namespace ObleNor.Renderers.Transition
{
    public enum TransitionType
    {
        None,
        Fade
    }

    /// <summary>
    /// A navigation page whose platform renderer animates pushes and pops with TransitionType.
    /// </summary>
    public class TransitionNavigationPage : NavigationPage
    {
        public static readonly BindableProperty TransitionTypeProperty =
            BindableProperty.Create(nameof(TransitionType), typeof(TransitionType), typeof(TransitionNavigationPage), TransitionType.Fade);

        public TransitionType TransitionType
        {
            get { return (TransitionType)GetValue(TransitionTypeProperty); }
            set { SetValue(TransitionTypeProperty, value); }
        }

        /// <summary>
        /// The parameterless constructor lets XAML create the page and set its root later.
        /// </summary>
        public TransitionNavigationPage()
        {
        }

        public TransitionNavigationPage(Page root) : base(root)
        {
        }
    }
}
