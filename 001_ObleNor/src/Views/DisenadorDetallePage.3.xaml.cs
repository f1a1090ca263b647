using System;
using ObleNor.Helpers;
using ObleNor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleNor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DisenadorDetallePage
    {
        public DisenadorDetallePage()
        {
            try
            {
                // Compiled XAML, so parse and binding-setup errors surface here.
                InitializeComponent();
            }
            catch (Exception ex)
            {
                ex.TrackError();
                // Rethrow after logging so a broken page never reaches the caller half-built.
                throw;
            }

        }
    }
}
