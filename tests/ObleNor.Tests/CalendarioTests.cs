/*
 * Two tests of the calendar section. The first drives the app through StandInDevice and checks
 * several things: the event header and notes, the days in date order with their times, one more
 * screen_view when the OFF tab opens, a pull-to-refresh refilling an emptied list, and a tap on a
 * designer opening that designer's detail. The second builds CalendarioViewModel over a FakeStore
 * and checks the grouping rules with no device in the loop. Each test begins with Phone.Start().
 * The helpers below are used by both tests: Section for screen steps, FakeStore and FakeNavigation
 * for direct view-model tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using ObleNor.Models;
using ObleNor.Resources;
using ObleNor.Services;
using ObleNor.ViewModels;
using ObleNor.Views;
using Xamarin.Forms;
using Xunit;

namespace ObleNor.Tests
{
    public class CalendarioTests
    {
        [Fact]
        public void ShowsTheEventAndItsDaysInOrderRefreshesAndOpensADesigner()
        {
            Phone.Start();
            var page = Section.Open<CalendarioPage>("Calendario");
            var screen = StandInDevice.WaitForText("Jueves, 19 de febrero");
            Assert.Contains("Otoño-invierno 2026/27\nDel 17 al 19 de febrero de 2026\nPabellón 14, Madrid", screen);
            Assert.Contains("Acceso con acreditación.\nDesfiles con aforo limitado.", screen);
            // Without single-line mode, .* never crosses a newline. So each row must sit on the
            // line right after the previous one, in this order. For example, "Martes, 17 de
            // febrero --" must be followed at once by a line ending in "09:00 · Pasarela 1 ·
            // Inauguración".
            Assert.Matches("Martes, 17 de febrero --\n.*09:00 · Pasarela 1 · Inauguración\n.*10:30 · Valeria Montaraz.*\n.*12:00 · Bruno Alcañiz.*\n"
                + ".*Miércoles, 18 de febrero --\n.*09:30 · Adrián Peñalba.*\n.*19:00 · Valeria Montaraz.*\n.*Jueves, 19 de febrero --\n.*17:00 · Carmen Duarte Vilches", screen);

            // The count is taken just before the tap, so the check after it measures only the
            // views that the OFF tab adds, whatever opening the section logged earlier.
            var views = StandInDevice.AnalyticsEvents.Count(e => e == "screen_view");
            StandInDevice.Tap("OFF");
            StandInDevice.WaitForText("13:00 · Nora Belmar");
            Assert.Equal(views + 1, StandInDevice.AnalyticsEvents.Count(e => e == "screen_view"));

            var viewModel = (CalendarioViewModel)page.BindingContext;
            // Emptying the OFF groups first means the wait below can only pass once the refresh
            // has filled them again, with three day groups, and IsRefreshing has dropped back to
            // false.
            StandInDevice.Invoke(() => viewModel.CitasOFFGrouped.Clear());
            Section.Refresh();
            StandInDevice.WaitFor(() => viewModel.CitasOFFGrouped.Count == 3 && !viewModel.IsRefreshing);

            StandInDevice.Tap("Nora Belmar");
            // The detail counts as open once its view model holds the designer with ID 7, not
            // merely once the page shows.
            Section.WaitForDetail(7);
        }

        [Fact]
        public void GroupsEachSectionByDayInDateOrderAndEachDayInTimeOrderAndEmptiesOnAnEmptyAnswer()
        {
            Phone.Start();
            DateTime day1 = new DateTime(2026, 2, 17), day2 = day1.AddDays(1);
            Cita Cita(DateTime fecha, string hora) => new Cita { Fecha = fecha, Hora = hora };
            // The days and times are fed out of order, and two SECCION_MBFWM events are given, so
            // the view model must merge them. It must also sort by day and then by hour, giving
            // day1 09:00, 10:30, 12:00 and then day2 09:30, 19:00. The "other" section's 08:00
            // must show up in none of the asserted lists.
            var store = new FakeStore<Evento>(
                new Evento { Seccion = AppResources.SECCION_MBFWM, Citas = new List<Cita> { Cita(day2, "19:00"), Cita(day1, "12:00"), Cita(day2, "09:30"), Cita(day1, "09:00") } },
                new Evento { Seccion = AppResources.SECCION_OFF, Citas = new List<Cita> { Cita(day2, "10:00") } },
                new Evento { Seccion = AppResources.SECCION_MBFWM, Citas = new List<Cita> { Cita(day1, "10:30") } },
                new Evento { Seccion = "other", Citas = new List<Cita> { Cita(day1, "08:00") } });
            // The assertions follow the constructor with no wait, relying on FakeStore handing
            // back tasks that are already complete.
            var viewModel = new CalendarioViewModel(new FakeNavigation(), store, new FakeStore<Informacion>());

            Assert.Equal(new[] { day1, day2 }, viewModel.CitasMellaVoGrouped.Select(g => g.Key));
            Assert.Equal(new[] { "09:00", "10:30", "12:00", "09:30", "19:00" }, viewModel.CitasMellaVoGrouped.SelectMany(g => g).Select(c => c.Hora));
            Assert.Equal("10:00", viewModel.CitasOFFGrouped.Single().Single().Hora);
            Assert.Empty(viewModel.CitasSAMSUNGEGOGrouped);

            // A null Items makes GetItemsAsync hand back a null list; the refresh must then leave
            // both lists empty rather than keep the earlier groups.
            store.Items = null;
            viewModel.RefreshAllSeccionesCalendarioCommand.Execute(null);
            Assert.Empty(viewModel.CitasMellaVoGrouped);
            Assert.Empty(viewModel.CitasOFFGrouped);
        }
    }

    /// <summary>
    /// What the tests of the sections share: opening one from the menu, pulling a list to refresh,
    /// and stand-ins of the store and the navigation for rule tests.
    /// </summary>
    internal static class Section
    {
        public static T Open<T>(string menuItem) where T : Page
        {
            StandInDevice.Enter("menu");
            Phone.Page<MenuPage>();
            StandInDevice.Tap(menuItem);
            return Phone.Page<T>();
        }

        /// <summary>
        /// The ?. keeps the wait from throwing while the detail's designer is still null during
        /// loading.
        /// </summary>
        public static void WaitForDetail(long disenadorId)
        {
            var page = Phone.Page<DisenadorDetallePage>();
            StandInDevice.WaitFor(() => ((DisenadorDetalleViewModel)page.BindingContext).Disenador?.ID == disenadorId);
        }

        public static void Refresh()
        {
            StandInDevice.Enter("pull");
        }
    }

    /// <summary>
    /// GetItemAsync ignores the id and returns the first item, or default when Items is null or
    /// empty; new FakeStore&lt;Informacion&gt;() therefore yields a null item. GetItemsAsync
    /// returns Items as it stands, null included. Items is a public field, so a test can swap the
    /// answer between calls.
    /// </summary>
    internal class FakeStore<T> : IDataStore<T>
    {
        public IEnumerable<T> Items;

        public FakeStore(params T[] items) => Items = items;

        public Task<T> GetItemAsync(long id) => Task.FromResult(Items == null ? default(T) : Items.FirstOrDefault());

        public Task<IEnumerable<T>> GetItemsAsync(bool forceRefresh = false) => Task.FromResult(Items);
    }

    /// <summary>
    /// NavigateToAsync records each request as a pair of the view-model type and its parameter;
    /// every other navigation does nothing and completes at once, and NavigationData is always
    /// null.
    /// </summary>
    internal class FakeNavigation : INavigationService
    {
        public readonly List<(Type, object)> Navigations = new List<(Type, object)>();

        public object NavigationData => null;

        public Task NavigateToAsync<TViewModel>(object parameter) where TViewModel : BaseViewModel
        {
            Navigations.Add((typeof(TViewModel), parameter));
            return Task.CompletedTask;
        }

        public Task NavigateBackAsync(bool isModal = false) => Task.CompletedTask;

        public Task NavigateToRootAsync() => Task.CompletedTask;

        public Task NavigateToMain() => Task.CompletedTask;
    }
}
