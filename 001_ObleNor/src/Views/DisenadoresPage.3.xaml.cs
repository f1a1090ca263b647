namespace ObleNor.Views
{
    using Autofac;
    using ObleNor.Commands;
    using Models;
    using Services.Connectivity;
    using Services.Dialog;
    using Services.HardWare;
    using Services.Navigation;
    using Services.Rest;
    using Services.Settings;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using Base;
    using ViewModels;
    /// <summary>
    /// Vista de los Disenadores en MellaVo
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DisenadoresPage : ViewPageBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DisenadoresPage" /> class.
        /// </summary>
        public DisenadoresPage()
        {
            // Loads the compiled XAML layout and creates its named elements, which stay null until
            // this runs, so any code using them must come after this call.
            this.InitializeComponent();
        }
    }
}
