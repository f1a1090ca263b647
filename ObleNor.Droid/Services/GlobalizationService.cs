using System.Globalization;
using System.Threading;
using ObleNor.Services;

namespace ObleNor.Droid.Services
{
    /// <summary>
    /// Sets the language on the .NET side (this thread, and the default for new threads) and on the
    /// Java side.
    /// </summary>
    public class GlobalizationService : IGlobalizationService
    {
        public void SetLocale(CultureInfo cultureInfo)
        {
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
            CultureInfo.DefaultThreadCurrentCulture = cultureInfo;
            CultureInfo.DefaultThreadCurrentUICulture = cultureInfo;
            Java.Util.Locale.Default = new Java.Util.Locale(cultureInfo.TwoLetterISOLanguageName);
        }
    }
}
