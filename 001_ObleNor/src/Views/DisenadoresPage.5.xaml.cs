using FFImageLoading.Forms;
using ObleNor.Base;
using ObleNor.Controls;
using ObleNor.Model;
using ObleNor.ViewModels;
using ObleNor.Views.Templates;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace ObleNor.Views{
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DisenadoresPage: ObleNor.Base.ViewPageBase{

}
}
