using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleNor
{
    public partial class App : Application
    {
	}
}
