/*
 * For each social icon in the menu, checks the address it opens and that the menu is closed
 * afterwards.
 */
using System.Linq;
using Android.App;
using Xamarin.Forms;
using Xunit;

namespace ObleNor.Tests
{
    public class MenuTests
    {
        [Fact]
        public void SocialLinksOpenTheirAddressesAndCloseTheMenu()
        {
            Phone.Start();
            var links = new[] { ("fb.png", "https://www.facebook.com/mellavo"), ("twitter.png", "https://twitter.com/MellaVo"),
                ("instagram.png", "https://www.instagram.com/mellavo/"), ("youtube.png", "https://www.youtube.com/channel/UCexamplechannel000000000") };
            foreach (var (icon, address) in links)
            {
                StandInDevice.Enter("menu");
                StandInDevice.Tap(icon);
                Assert.Equal(address, StandInDevice.OpenedUris.Last().ToString());
                // IsPresented is read on the UI thread and must be false after each tap.
                Assert.False(StandInDevice.Invoke(() => ((MasterDetailPage)Xamarin.Forms.Application.Current.MainPage).IsPresented));
            }
        }
    }
}
