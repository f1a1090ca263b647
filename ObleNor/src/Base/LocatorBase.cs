/*
 * Builds one Autofac container from the platform module plus the shared services, data stores and
 * view models, and exposes it through the static Resolve methods. Register must run before any
 * Resolve, or _container is still null. The mock flag swaps five data stores for their mock
 * versions, while the three photo stores are registered the same way in both cases. SingleInstance
 * types are built once per container; types registered without it are created anew on each
 * resolve.
 */
using System;
using System.Linq;
using Autofac;
using Autofac.Core;
using ObleNor.Models;
using ObleNor.Services;
using ObleNor.Services.Mock;
using ObleNor.ViewModels;

namespace ObleNor.Base
{
    /// <summary>
    /// The app's container: the platform module, the services, and a new view model on each
    /// resolve.
    /// </summary>
    public static class LocatorBase
    {
        /// <summary>
        /// Null until Register runs. A second Register replaces it with a new container, so
        /// singletons resolved earlier are not shared with later resolves.
        /// </summary>
        static IContainer _container;

        public static void Register(IModule platformModule, bool mock)
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(platformModule);

            builder.RegisterType<NavigationService>().As<INavigationService>().SingleInstance();
            builder.RegisterType<PublicidadViewModel>().SingleInstance();
            builder.RegisterType<WELRILIODatabase>().SingleInstance();
            builder.RegisterType<FavoritosRepositoryService>().As<IFavoritosRepositoryService>().SingleInstance();

            if (mock)
            {
                builder.RegisterType<MockDisenadoresDataStore>().As<IDataStoreExtended<Disenador>>();
                builder.RegisterType<MockAnunciosDataStore>().As<IDataStore<Anuncio>>();
                builder.RegisterType<MockInformacionDataStore>().As<IDataStore<Informacion>>();
                builder.RegisterType<MockCalendarioDataStore>().As<IDataStore<Evento>>();
                builder.RegisterType<MockNoticiasDataStore>().As<IDataStore<Noticia>>();
            }
            else
            {
                builder.RegisterType<DisenadoresDataStore>().As<IDataStoreExtended<Disenador>>();
                builder.RegisterType<AnunciosDataStore>().As<IDataStore<Anuncio>>();
                builder.RegisterType<InformacionDataStore>().As<IDataStore<Informacion>>();
                builder.RegisterType<CalendarioDataStore>().As<IDataStore<Evento>>();
                builder.RegisterType<NoticiasDataStore>().As<IDataStore<Noticia>>();
            }

            builder.RegisterType<StreetStyleDataStore>().As<IDataStore<FotoColeccionStreetStyle>>();
            builder.RegisterType<EdicionesAnterioresDataStore>().As<IDataStore<FotoColeccionEdicionesAnteriores>>();
            builder.RegisterType<FotoColeccionDataStore>().As<IDataStoreWCExtended<FotoColeccionDisenador>>();

            // Picks up every concrete type whose name ends in ViewModel, except the base class and
            // PublicidadViewModel, which is registered above as a singleton. These get a new
            // instance on each resolve.
            builder.RegisterAssemblyTypes(typeof(BaseViewModel).Assembly)
                .Where(t => t.Name.EndsWith("ViewModel") && t != typeof(PublicidadViewModel) && !t.IsAbstract && t != typeof(BaseViewModel));

            _container = builder.Build();
        }

        public static T Resolve<T>()
        {
            return _container.Resolve<T>();
        }

        public static object Resolve(Type type)
        {
            return _container.Resolve(type);
        }
    }
}
