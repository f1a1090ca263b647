using System.Globalization;

namespace ObleNor.Services
{
    /// <summary>
    /// Sets the language of the device side; given by the platform module.
    /// </summary>
    public interface IGlobalizationService
    {
        void SetLocale(CultureInfo cultureInfo);
    }
}
