using System;
using FFImageLoading.Forms;
using ObleNor.Base;
using ObleNor.Extensions;
using ObleNor.ViewModels;
using Xamarin.Forms;

namespace ObleNor.Views.Controls
{
    /// <summary>
    /// The ad banner: shows the adverts of the shared PublicidadViewModel one at a time, moves to
    /// the next every App.IntervalPublicidadMiliseconds, and opens the shown advert's link on a tap.
    /// </summary>
    public class PublicidadContentView : ContentView
    {
        readonly PublicidadViewModel _viewModel;
        readonly CachedImage _imagen;
        int _index;
        int _rotacion;

        /// <summary>
        /// True from Init until Dispose, while the adverts rotate.
        /// </summary>
        public bool AnimationStarting { get; private set; }

        public PublicidadContentView()
        {
            _viewModel = LocatorBase.Resolve<PublicidadViewModel>();
            BindingContext = _viewModel;
            this.SetBinding(IsVisibleProperty, nameof(PublicidadViewModel.IsDataReady));

            _imagen = new CachedImage { Aspect = Aspect.AspectFit, HeightRequest = 200 };
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(PublicidadViewModel.OpenURLAnuncioCommand));
            _imagen.GestureRecognizers.Add(tap);
            Content = _imagen;
        }

        public void Init()
        {
            var rotacion = ++_rotacion;
            AnimationStarting = true;
            MostrarAnuncio();

            Device.StartTimer(TimeSpan.FromMilliseconds(App.IntervalPublicidadMiliseconds), () =>
            {
                // A Dispose or a later Init ends this rotation.
                if (!AnimationStarting || rotacion != _rotacion)
                    return false;

                _index++;
                MostrarAnuncio();
                return true;
            });
        }

        public void Dispose()
        {
            AnimationStarting = false;
        }

        void MostrarAnuncio()
        {
            var anuncios = _viewModel.Anuncios;
            if (anuncios.IsNullOrEmpty())
                return;

            var anuncio = anuncios[_index % anuncios.Count];
            _imagen.Source = anuncio.Imagen;
            _viewModel.CurrenLink = anuncio.UrlEnlace;
        }
    }
}
