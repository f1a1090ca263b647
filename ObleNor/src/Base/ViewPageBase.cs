using System;
using ObleNor.ViewModels;
using Xamarin.Forms;

namespace ObleNor.Base
{
    /// <summary>
    /// Every page gets its view model by name (ObleNor.Views.XPage → ObleNor.ViewModels.XViewModel),
    /// the reverse of what NavigationService does.
    /// </summary>
    public class ViewPageBase : ContentPage
    {
        public ViewPageBase()
        {
            var viewModelType = Type.GetType(GetType().FullName.Replace(".Views.", ".ViewModels.").Replace("Page", "ViewModel"));
            if (viewModelType != null)
                BindingContext = LocatorBase.Resolve(viewModelType);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            (BindingContext as BaseViewModel)?.OnLoading();
        }
    }
}
