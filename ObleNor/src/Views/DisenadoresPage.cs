/*
 * Sizes three gallery sections of the page from item counts that arrive over MessagingCenter, and
 * starts or disposes three Publicidad views as the page appears and disappears. The constructor
 * subscribes two handlers and keeps them in fields. OnDisappearing disposes the views and removes
 * both subscriptions, and OnAppearing subscribes the same delegates again. OnAppearing then starts
 * the views depending on which page is current in the parent TransitionNavigationPage. A positive
 * count in a "mostraranuncios" message also starts any view that is not already animating.
 */
using ObleNor.Base;
using ObleNor.Services;
using System;
using System.ComponentModel;
using Xam.Plugin.TabView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleNor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DisenadoresPage : ViewPageBase
    {
        /// <summary>
        /// Split point that all three sections use in turn inside the grouped-count handler; each
        /// section overwrites it before reading it, and it holds the number of items given to that
        /// section's top list.
        /// </summary>
        int half;

        /// <summary>
        /// Each section keeps rows, gallery height and extra height for its top and bottom lists;
        /// the extra height is 40 per row plus 40, and these fields are only written and read
        /// inside the grouped-count handler.
        /// </summary>
        double _topMBFWMHeight;
        int _topMBFWMRows;
        double _topMBFWMExtraHeight;

        double _bottomMBFWMHeight;
        int _bottomMBFWMRows;
        double _bottomMBFWMExtraHeight;

        double _topOFFHeight;
        int _topOFFRows;
        double _topOFFExtraHeight;

        double _bottomOFFHeight;
        int _bottomOFFRows;
        double _bottomOFFExtraHeight;

        double _topEGOHeight;
        int _topEGORows;
        double _topEGOExtraHeight;

        double _bottomEGOHeight;
        int _bottomEGORows;
        double _bottomEGOExtraHeight;

        /// <summary>
        /// Both handlers are kept so that OnAppearing can subscribe the same delegates again after
        /// OnDisappearing has removed them.
        /// </summary>
        Action<Tuple<int, int, int>> _disenadoresAgrupados;
        Action<string> _mostrarAnuncios;

        public DisenadoresPage()
        {
            InitializeComponent();

            // With Subscribe<TSender> and a null source, the tuple itself arrives as the sender,
            // from any sender; Item1, Item2 and Item3 feed the MBFWM, OFF and SAMSUNGEGO sections,
            // and each goes through the same split and sizing.
            MessagingCenter.Subscribe<Tuple<int, int, int>>(this, "disenadoresagrupados", _disenadoresAgrupados = (value) =>
            {
                // Counts above 2 give the top list n/2 rounded up to an even number: 10 gives 5,
                // which is odd, so half = 6 and 4 are left; 8 gives half = 4 and 4 left; 7 gives
                // 3, so half = 4 and 3 left. Counts of 2 or less all go to the top list.
                if (value.Item1 > 2)
                {
                    if (((value.Item1 / 2) % 2) == 0)
                        half = value.Item1 / 2;
                    else
                        half = (value.Item1 / 2) + 1;
                }
                else
                    half = value.Item1;

                // Rows are the count halved with integer division, so 6 items give 3 rows, while 1
                // or 0 items give 0 rows and leave only the fixed 40.
                _topMBFWMRows = half / 2;
                _topMBFWMHeight = (App.ImageGalleryHeightRequest * _topMBFWMRows);
                _topMBFWMExtraHeight = (_topMBFWMRows * 40) + 40;
                FlowListViewMBFWM_Top.HeightRequest = _topMBFWMHeight + _topMBFWMExtraHeight;
                // This adds onto whatever HeightRequest the layout already holds, so every
                // delivery of the message grows the section further rather than setting it.
                RelativeLayoutDisenadoresMBFWM.HeightRequest = RelativeLayoutDisenadoresMBFWM.HeightRequest + FlowListViewMBFWM_Top.HeightRequest;

                // Skipped when the top list took everything, which happens for counts of 2 or
                // less, including 0; the bottom list then keeps its earlier HeightRequest. With 3
                // items, 1 is left, which gives 0 rows and a height of 40.
                if ((value.Item1 - half) > 0)
                {
                    _bottomMBFWMRows = (value.Item1 - half) / 2;
                    _bottomMBFWMHeight = (App.ImageGalleryHeightRequest * _bottomMBFWMRows);
                    _bottomMBFWMExtraHeight = (_bottomMBFWMRows * 40 + 40);
                    FlowListViewMBFWM_Bottom.HeightRequest = _bottomMBFWMHeight + _bottomMBFWMExtraHeight;
                    RelativeLayoutDisenadoresMBFWM.HeightRequest = RelativeLayoutDisenadoresMBFWM.HeightRequest + FlowListViewMBFWM_Bottom.HeightRequest;
                }

                // The fixed 200 is added after the lists, whether or not the bottom list was
                // sized.
                RelativeLayoutDisenadoresMBFWM.HeightRequest = RelativeLayoutDisenadoresMBFWM.HeightRequest + 200;

                // Same split and sizing for the OFF section, from Item2.
                if (value.Item2 > 2)
                {
                    if (((value.Item2 / 2) % 2) == 0)
                        half = value.Item2 / 2;
                    else
                        half = (value.Item2 / 2) + 1;
                }
                else
                    half = value.Item2;

                _topOFFRows = half / 2;
                _topOFFHeight = (App.ImageGalleryHeightRequest * _topOFFRows);
                _topOFFExtraHeight = (_topOFFRows * 40) + 40;
                FlowListViewOFF_Top.HeightRequest = _topOFFHeight + _topOFFExtraHeight;
                RelativeLayoutDisenadoresOFF.HeightRequest = RelativeLayoutDisenadoresOFF.HeightRequest + FlowListViewOFF_Top.HeightRequest;

                if ((value.Item2 - half) > 0)
                {
                    _bottomOFFRows = (value.Item2 - half) / 2;
                    _bottomOFFHeight = (App.ImageGalleryHeightRequest * _bottomOFFRows);
                    _bottomOFFExtraHeight = (_bottomOFFRows * 40 + 40);
                    FlowListViewOFF_Bottom.HeightRequest = _bottomOFFHeight + _bottomOFFExtraHeight;
                    RelativeLayoutDisenadoresOFF.HeightRequest = RelativeLayoutDisenadoresOFF.HeightRequest + FlowListViewOFF_Bottom.HeightRequest;
                }

                RelativeLayoutDisenadoresOFF.HeightRequest = RelativeLayoutDisenadoresOFF.HeightRequest + 200;

                // Same split and sizing for the SAMSUNGEGO section, from Item3.
                if (value.Item3 > 2)
                {
                    if (((value.Item3 / 2) % 2) == 0)
                        half = value.Item3 / 2;
                    else
                        half = (value.Item3 / 2) + 1;
                }
                else
                    half = value.Item3;

                _topEGORows = half / 2;
                _topEGOHeight = (App.ImageGalleryHeightRequest * _topEGORows);
                _topEGOExtraHeight = (_topEGORows * 40) + 40;
                FlowListViewSAMSUNGEGO_Top.HeightRequest = _topEGOHeight + _topEGOExtraHeight;
                RelativeLayoutDisenadoresSAMSUNGEGO.HeightRequest = RelativeLayoutDisenadoresSAMSUNGEGO.HeightRequest + FlowListViewSAMSUNGEGO_Top.HeightRequest;

                if ((value.Item3 - half) > 0)
                {
                    _bottomEGORows = (value.Item3 - half) / 2;
                    _bottomEGOHeight = (App.ImageGalleryHeightRequest * _bottomEGORows);
                    _bottomEGOExtraHeight = (_bottomEGORows * 40 + 40);
                    FlowListViewSAMSUNGEGO_Bottom.HeightRequest = _bottomEGOHeight + _bottomEGOExtraHeight;
                    RelativeLayoutDisenadoresSAMSUNGEGO.HeightRequest = RelativeLayoutDisenadoresSAMSUNGEGO.HeightRequest + FlowListViewSAMSUNGEGO_Bottom.HeightRequest;
                }

                RelativeLayoutDisenadoresSAMSUNGEGO.HeightRequest = RelativeLayoutDisenadoresSAMSUNGEGO.HeightRequest + 200;
            }, null);

            MessagingCenter.Subscribe<string>(this, "mostraranuncios", _mostrarAnuncios = (value) =>
            {
                // Int32.Parse throws on text that is not a whole number, and zero or negative
                // counts change nothing. Only views not already animating get Init, so a running
                // view is not started twice.
                if (Int32.Parse(value) > 0)
                {
                    if(!PublicidadWELRILIO.AnimationStarting)
                        PublicidadWELRILIO.Init();

                    if (!PublicidadOFF.AnimationStarting)
                        PublicidadOFF.Init();

                    if (!PublicidadEGO.AnimationStarting)
                        PublicidadEGO.Init();
                }
            }, null);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // OnDisappearing drops both subscriptions, so they are made again each time the page
            // comes back; the first time, these replace the constructor's.
            MessagingCenter.Unsubscribe<Tuple<int, int, int>>(this, "disenadoresagrupados");
            MessagingCenter.Subscribe<Tuple<int, int, int>>(this, "disenadoresagrupados", _disenadoresAgrupados, null);
            MessagingCenter.Unsubscribe<string>(this, "mostraranuncios");
            MessagingCenter.Subscribe<string>(this, "mostraranuncios", _mostrarAnuncios, null);

            // Any exception here, such as a Parent that is null or of another type, is swallowed
            // by the empty catch, and then no view is started.
            try
            {
                // Coming back while the detail page is still current, all three views get Init
                // without checking AnimationStarting, since OnDisappearing may have disposed them.
                if (((Renderers.Transition.TransitionNavigationPage)this.Parent).CurrentPage is DisenadorDetallePage)
                {
                    PublicidadWELRILIO.Init();
                    PublicidadOFF.Init();
                    PublicidadEGO.Init();
                }

                // When this page itself is current, only views that are not animating get Init.
                if (((Renderers.Transition.TransitionNavigationPage)this.Parent).CurrentPage is DisenadoresPage)
                {
                    if (!PublicidadWELRILIO.AnimationStarting)
                        PublicidadWELRILIO.Init();

                    if (!PublicidadOFF.AnimationStarting)
                        PublicidadOFF.Init();

                    if (!PublicidadEGO.AnimationStarting)
                        PublicidadEGO.Init();
                }
            }
            catch
            {
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // The views are disposed on every disappearance; OnAppearing or a positive
            // "mostraranuncios" count starts them again.
            PublicidadWELRILIO.Dispose();
            PublicidadOFF.Dispose();
            PublicidadEGO.Dispose();

            // While the page is hidden neither message reaches this instance; OnAppearing
            // subscribes again.
            MessagingCenter.Unsubscribe<Tuple<int, int, int>>(this, "disenadoresagrupados");
            MessagingCenter.Unsubscribe<string>(this, "mostraranuncios");
        }
    }
}
