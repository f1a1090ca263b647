/*
 * A designer detail page that shows a video and a photo collection in a tab view, and keeps the
 * video player in step with tab changes, page visibility and scrolling. The constructor takes the
 * view model from the BindingContext, hooks tab changes and stores the two collection-ready
 * handlers in fields. OnAppearing subscribes those same handlers again, plus a pause handler, and
 * OnDisappearing removes all three. The video starts on its own only the first time tab 1 is
 * opened.
 */
using ObleNor.Helpers;
using ObleNor.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleNor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DisenadorDetallePage : Base.ViewPageBase
    {
        /// <summary>
        /// Null if the BindingContext is not this view model type; the photo handler reads its
        /// image height and photo count.
        /// </summary>
        readonly DisenadorDetalleViewModel _context;

        /// <summary>
        /// Once set, later visits to tab 1 only turn the transport controls back on and do not play
        /// the video.
        /// </summary>
        bool _videoViewed;

        /// <summary>
        /// Kept in fields so OnAppearing can subscribe the same delegates again after
        /// OnDisappearing removes them.
        /// </summary>
        Action<string> _videoColeccionReady;
        Action<string> _fotosColeccionReady;

        public DisenadorDetallePage()
        {
            try
            {
                // The page is built in code, so layout and binding-setup errors surface here.
                InitializeComponent();
            }
            catch (Exception ex)
            {
                // Logs the failure and rethrows, so building the page still fails.
                ex.TrackError();
                throw;
            }

            _context = BindingContext as DisenadorDetalleViewModel;

            TabViewControlDisenador.PositionChanging += TabViewControlDisenador_PositionChanging;

            MessagingCenter.Subscribe<string>(this, "videocoleccionready", _videoColeccionReady = (value) =>
            {
                VideoPlayerDisenador.Source = new Extensions.VideoLibrary.UriVideoSource { Uri = value };

                // Each message adds the player height again, so the layout grows on every repeat.
                StackLayoutColeccionDisenador.HeightRequest = StackLayoutColeccionDisenador.HeightRequest + VideoPlayerDisenador.HeightRequest;
            });

            MessagingCenter.Subscribe<string>(this, "fotosocoleccionready", _fotosColeccionReady = (value) =>
            {
                // Count/2 is integer division: with 5 photos and ImageHeightRequest 150 this adds
                // 150*2 + 10*5/2 = 300 + 25 = 325.
                StackLayoutColeccionDisenador.HeightRequest = StackLayoutColeccionDisenador.HeightRequest + ((_context.ImageHeightRequest * (_context.Fotos.Count / 2)) + (10 * _context.Fotos.Count / 2));
            });
        }

        void TabViewControlDisenador_PositionChanging(object sender, Xam.Plugin.TabView.PositionChangingEventArgs e)
        {
            // On other platforms, tab changes leave the player untouched.
            if (Device.RuntimePlatform == Device.Android || Device.RuntimePlatform == Device.iOS)
            {
                // Leaving tab 1 pauses a playing video and hides its controls. Player errors are
                // ignored so the tab change still goes ahead.
                if (e.OldPosition == 1)
                {
                    try
                    {
                        //Pausamos el video
                        if (VideoPlayerDisenador.Status == Extensions.VideoLibrary.VideoStatus.Playing)
                        {
                            VideoPlayerDisenador.Pause();
                        }

                        VideoPlayerDisenador.AreTransportControlsEnabled = false;
                    }
                    catch
                    {
                        //Nada
                    }
                }

                // Entering tab 1 turns the controls on every time, even after the first play.
                if (e.NewPosition == 1)
                {
                    if (!_videoViewed)
                    {
                        //Iniciamos el video
                        if (VideoPlayerDisenador.Status != Extensions.VideoLibrary.VideoStatus.Playing)
                        {
                            VideoPlayerDisenador.Play();
                        }
                        _videoViewed = true;
                    }

                    try
                    {
                        VideoPlayerDisenador.AreTransportControlsEnabled = true;
                    }
                    catch
                    {
                        //Nada
                    }
                }
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // When the page comes back with tab 1 already selected, no PositionChanging event
            // fires, so the controls are turned on here.
            if (TabViewControlDisenador.SelectedTabIndex == 1)
            {
                try
                {
                    VideoPlayerDisenador.AreTransportControlsEnabled = true;
                }
                catch
                {
                    //Nada
                }
            }

            // OnDisappearing drops the collection subscriptions, so they are made again each time
            // the page comes back; the first time, these replace the constructor's.
            MessagingCenter.Unsubscribe<string>(this, "videocoleccionready");
            MessagingCenter.Subscribe<string>(this, "videocoleccionready", _videoColeccionReady);
            MessagingCenter.Unsubscribe<string>(this, "fotosocoleccionready");
            MessagingCenter.Subscribe<string>(this, "fotosocoleccionready", _fotosColeccionReady);

            /*
             * Nos suscribimos al evento PauseVideo
             */
            MessagingCenter.Subscribe<string>(this, "pausevideo", (value) =>
            {
                try
                {
                    //Pausamos el video
                    if (VideoPlayerDisenador.Status == Extensions.VideoLibrary.VideoStatus.Playing)
                    {
                        VideoPlayerDisenador.Pause();
                    }
                }
                catch
                {
                    //Nada
                }
            });
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Only Android hides the controls when the page is hidden.
            if (Device.RuntimePlatform == Device.Android)
            {
                try
                {
                    VideoPlayerDisenador.AreTransportControlsEnabled = false;
                }
                catch
                {
                    //Nada
                }
            }

            // Stops the messages while the page is hidden, so a ready or pause message can't reach
            // the player until OnAppearing subscribes again.
            MessagingCenter.Unsubscribe<string>(this, "videocoleccionready");
            MessagingCenter.Unsubscribe<string>(this, "fotosocoleccionready");
            MessagingCenter.Unsubscribe<string>(this, "pausevideo");
        }

        /// <summary>
        /// The controls are shown only while the view is at the top (ScrollY 0 or less) and hidden
        /// as soon as it scrolls down.
        /// </summary>
        void ScrollView_Scrolled(object sender, ScrolledEventArgs e)
        {
            try
            {
                if (e.ScrollY > 0)
                {
                    VideoPlayerDisenador.AreTransportControlsEnabled = false;
                }
                else
                {
                    VideoPlayerDisenador.AreTransportControlsEnabled = true;
                }
            }
            catch
            {
                //Nada
            }
        }
    }
}
