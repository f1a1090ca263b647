/*
 * Shows a live stream by fetching the information record with key 0 and, if it has a stream URL,
 * loading that URL into the web view; the back button goes to the main page.
 */
namespace ObleNor.Views
{
  using ObleNor.Base;
  using ObleNor.Services;
  using ObleNor.Models;
  using Xamarin.Forms;
  using Xamarin.Forms.Xaml;

  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class LiveStreamPage : ViewPageBase
  {
    private INavigationService _navigationService;
    private readonly IDataStore<Informacion> _dataStoreInformacionService;

    public LiveStreamPage()
    {
      InitializeComponent();
      _navigationService = LocatorBase.Resolve<INavigationService>();
      _dataStoreInformacionService = LocatorBase.Resolve<IDataStore<Informacion>>();
      // The async void call runs without being awaited, so the constructor returns before the URL
      // is set.
      GetInformacion();
    }

    protected override bool OnBackButtonPressed()
    {
      _navigationService?.NavigateToMain();
      // Returning true consumes the back press, so the default back navigation does not also run.
      return true;
    }

    private async void GetInformacion()
    {
      try
      {
        var informacion = await _dataStoreInformacionService.GetItemAsync(0);

        if (informacion != null
          && !string.IsNullOrEmpty(informacion.UrlLiveStream))
        {
          // The web view is updated on the main thread because the code after the await may resume
          // on another thread.
          Device.BeginInvokeOnMainThread(() =>
          {
            customWebView.Uri = informacion.UrlLiveStream;
          });
        }
      }
      catch
      {
      }
    }
  }
}
