/*
 * Serves a fixed in-memory catalogue of twelve designers, each with a list of appointments, as an
 * async data store. The constructor builds the records in a local list, attaches appointment lists
 * by index, then copies everything into the items field that all three query methods read. Lookups
 * by ID and by section filter that field with LINQ. Every method wraps its result in an
 * already-completed task, so no call does real asynchronous work. Nothing is added or removed
 * after construction.
 */
using ObleNor.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ObleNor.Services.Mock
{
    /// <summary>
    /// Besides the by-ID and full-list reads it shares with the news store, it answers a query by
    /// section.
    /// </summary>
    class MockDisenadoresDataStore : IDataStoreExtended<Disenador>
    {
        /// <summary>
        /// Holds the finished catalogue. It is assigned only at the end of the constructor, and
        /// every query method reads it.
        /// </summary>
        List<Disenador> items;

        public MockDisenadoresDataStore()
        {
            // Running ID counter: each entry takes the current value through j++ and then bumps
            // it, so the twelve entries get IDs 1 through 12 in list order, always index plus one.
            // ID is the only unique key here, since seven entries share the Nombre Ailanto and
            // differ only in ID, Boceto and social links.
            int j = 1;

            // This local shadows the items field, so every items[n] below addresses this list
            // while the field stays null until the copy at the end. Positions matter, because the
            // Citas blocks attach by index, and reordering entries here changes who gets which
            // appointments. Social slots are not filled contiguously: the second entry sets only
            // slot 2 and the third only slot 1, so an empty slot says nothing about later ones.
            // Seccion uses exactly three spellings, OFF, MellaVo and SAMSUNG EGO, which
            // GetItemsBySectionAsync matches literally.
            List<Disenador> items = new List<Disenador>
            {
                new Disenador { ID = j++, Seccion = "OFF", Nombre ="Armani", Apellidos = "", Boceto = "col1.png", Portada = "d1.png"
                    , UrlVideo= "http://video.example/desfile.mp4"
                    , UrlGaleriaImagenes ="http://gallery.example/galeria"
                    , UrlRedSocial1 = "https://twitter.com/examplerunway" ,TipoRedSocial1 = RedSocialType.Twiter
                    , UrlRedSocial2 = "https://www.facebook.com/examplerunway", TipoRedSocial2 = RedSocialType.Facebook
                    , Descripcion = "La próxima colección de Armani será más espectacular que nunca. El brilo será el gran protagonista de este desfile lleno de sendito del humor...."},
                new Disenador { ID = j++, Seccion = "OFF", Nombre ="Coco", Apellidos = "Chanel", Boceto = "col2.png", Portada = "d1.png"
                    , UrlVideo= "http://video.example/desfile.mp4"
                    , UrlGaleriaImagenes ="http://gallery.example/galeria"
                    , UrlRedSocial2 = "https://www.facebook.com/examplerunway", TipoRedSocial2 = RedSocialType.Facebook
                    , Descripcion = "La próxima colección de Coco Channel será más espectacular que nunca. El brilo será el gran protagonista de este desfile lleno de sendito del humor...."},
                new Disenador { ID = j++, Seccion = "OFF",  Nombre ="Ailanto", Boceto = "col3.png", Portada = "d1.png"
                , UrlVideo= "http://video.example/desfile.mp4"
                    , UrlGaleriaImagenes ="http://gallery.example/galeria"
                     , UrlRedSocial1 = "https://twitter.com/examplerunway" ,TipoRedSocial1 = RedSocialType.Twiter
                    , Descripcion = "La próxima colección de Ailanto será más espectacular que nunca. El brilo será el gran protagonista de este desfile lleno de sendito del humor...."},
                new Disenador { ID = j++, Seccion = "MellaVo", Nombre ="Chirstian Dior", Boceto = "dm3.png", Portada = "d1.png"
                    , UrlVideo= "http://video.example/desfile.mp4"
                    , UrlGaleriaImagenes ="http://gallery.example/galeria"
                     , UrlRedSocial1 = "https://twitter.com/examplerunway" ,TipoRedSocial1 = RedSocialType.Twiter
                       , UrlRedSocial2 = "https://www.facebook.com/examplerunway", TipoRedSocial2 = RedSocialType.Facebook
                     , Descripcion = "La próxima colección de Chirstian Dior será más espectacular que nunca. El brilo será el gran protagonista de este desfile lleno de sendito del humor...."},
                 new Disenador { ID = j++, Seccion = "SAMSUNG EGO", Nombre ="Alexander McQueen", Boceto = "dm1.png", Portada = "d1.png"
                   , UrlVideo= "http://video.example/desfile.mp4"
                        , UrlGaleriaImagenes ="http://gallery.example/galeria"
                     , Descripcion = "La próxima colección de Alexander McQueen será más espectacular que nunca. El brilo será el gran protagonista de este desfile lleno de sendito del humor...."},
                new Disenador { ID = j++, Seccion = "SAMSUNG EGO", Nombre ="Agatha", Apellidos = "Ruiz de la Prada", Boceto = "dm3.png", Portada = "d1.png"
                    , UrlVideo= "http://video.example/desfile.mp4"
                    , UrlGaleriaImagenes ="http://gallery.example/galeria"
                     , UrlRedSocial1 = "https://twitter.com/examplerunway" ,TipoRedSocial1 = RedSocialType.Twiter
                       , UrlRedSocial2 = "https://www.facebook.com/examplerunway", TipoRedSocial2 = RedSocialType.Facebook
                     , Descripcion = "La próxima colección de Agatha Ruiz de la Prada OI 19/20 será más espectacular que nunca. El brilo será el gran protagonista de este desfile lleno de sendito del humor...."},
                new Disenador { ID = j++, Seccion = "OFF", Nombre ="Ailanto", Boceto = "dm1.png", Portada = "d1.png"
                    , UrlVideo= "http://video.example/desfile.mp4"
                    , UrlGaleriaImagenes ="http://gallery.example/galeria"
                    , Descripcion = "La próxima colección de Ailanto será más espectacular que nunca. El brilo será el gran protagonista de este desfile lleno de sendito del humor...."},
                new Disenador { ID = j++, Seccion = "OFF", Nombre ="Ailanto", Boceto = "col1.png", Portada = "d1.png"
                    , UrlVideo= "http://video.example/desfile.mp4"
                    , UrlGaleriaImagenes ="http://gallery.example/galeria"
                    , UrlRedSocial1 = "https://twitter.com/examplerunway" ,TipoRedSocial1 = RedSocialType.Twiter
                     , UrlRedSocial2 = "https://www.instagram.com/examplerunway/", TipoRedSocial2 = RedSocialType.Instagram
                       , UrlRedSocial3 = "https://www.facebook.com/examplerunway", TipoRedSocial3 = RedSocialType.Facebook
                       , Descripcion = "La próxima colección de Ailanto será más espectacular que nunca. El brilo será el gran protagonista de este desfile lleno de sendito del humor...."},
                new Disenador { ID = j++,  Seccion = "OFF",  Nombre ="Ailanto", Boceto = "col2.png", Portada = "d1.png"
                    , UrlVideo= "http://video.example/desfile.mp4"
                    , UrlGaleriaImagenes ="http://gallery.example/galeria"
                    , Descripcion = "La próxima colección de Ailanto será más espectacular que nunca. El brilo será el gran protagonista de este desfile lleno de sendito del humor...."},
                new Disenador {  ID = j++, Seccion = "OFF", Nombre ="Ailanto", Boceto = "col3.png", Portada = "d1.png"
                    , UrlVideo= "http://video.example/desfile.mp4"
                    , UrlGaleriaImagenes ="http://gallery.example/galeria"
                      , UrlRedSocial1 = "https://www.facebook.com/examplerunway", TipoRedSocial1 = RedSocialType.Facebook
                    , UrlRedSocial2 = "https://twitter.com/examplerunway", TipoRedSocial2 = RedSocialType.Twiter
                        , UrlRedSocial3 = "https://www.instagram.com/examplerunway/", TipoRedSocial3 = RedSocialType.Instagram
                    , Descripcion = "La próxima colección de Ailanto será más espectacular que nunca. El brilo será el gran protagonista de este desfile lleno de sendito del humor...."},
                new Disenador { ID = j++, Seccion = "OFF", Nombre ="Ailanto", Boceto = "col1.png", Portada = "d1.png"
                    , UrlVideo= "http://video.example/desfile.mp4"
                    , UrlGaleriaImagenes ="http://gallery.example/galeria"
                    , Descripcion = "La próxima colección de Ailanto será más espectacular que nunca. El brilo será el gran protagonista de este desfile lleno de sendito del humor...."},
                new Disenador {  ID = j++, Seccion = "OFF", Nombre ="Ailanto", Boceto = "dm1.png", Portada = "d1.png"
                    , UrlVideo= "http://video.example/desfile.mp4"
                     , UrlGaleriaImagenes ="http://gallery.example/galeria"
                   , UrlRedSocial1 = "https://twitter.com/examplerunway" ,TipoRedSocial1 = RedSocialType.Twiter
                   , UrlRedSocial2 = "https://www.instagram.com/examplerunway/", TipoRedSocial2 = RedSocialType.Instagram
                     , Descripcion = "La próxima colección de Ailanto será más espectacular que nunca. El brilo será el gran protagonista de este desfile lleno de sendito del humor...."}
            };

                        // The three Evento objects are used only for their Fecha values, giving
                        // three distinct days that each appointment below is stamped with. No
                        // Evento is stored on a designer.
                        Evento eventoMartes = new Evento() { Fecha = new DateTime(2019, 07, 2) };
            Evento eventoMiercoles = new Evento() { Fecha = new DateTime(2019, 07, 3) };
            Evento eventoJueves = new Evento() { Fecha = new DateTime(2019, 07, 4) };

            //ARMANI
            items[0].Citas =
                new List<CitaDisenador>()
                {
                    new CitaDisenador() { Hora = "09:00", Lugar = "Sala 1", Titulo="Cita 1", Fecha = eventoMartes.Fecha},
                    new CitaDisenador() { Hora = "10:00", Lugar = "Sala 2", Titulo="Cita 2", Fecha = eventoMiercoles.Fecha},
                    new CitaDisenador() { Hora = "11:00", Lugar = "Sala 3", Titulo="Cita 3", Fecha = eventoMartes.Fecha}
                };
            //COCO
            items[1].Citas =
                new List<CitaDisenador>()
                {
                     new CitaDisenador() { Hora = "12:00", Lugar = "Sala 1", Titulo="Cita 1", Fecha = eventoJueves.Fecha},
                     new CitaDisenador() { Hora = "13:00", Lugar = "Sala 2", Titulo="Cita 2", Fecha = eventoMartes.Fecha},
                     new CitaDisenador() { Hora = "19:00", Lugar = "Sala 3", Titulo="Cita 3", Fecha = eventoMiercoles.Fecha}
                };
            //AILANTO 1
            items[2].Citas =
                new List<CitaDisenador>()
                {
                    new CitaDisenador() { Hora = "18:00", Lugar = "Sala 1", Titulo="Cita 1", Fecha = eventoMartes.Fecha},
                    new CitaDisenador() { Hora = "13:00", Lugar = "Sala 3", Titulo="Cita 2", Fecha = eventoJueves.Fecha}
                };

            //Christian Dior
            items[3].Citas =
           new List<CitaDisenador>()
           {
                new CitaDisenador() { Hora = "09:00", Lugar = "Sala 1", Titulo="Cita 1", Fecha = eventoMartes.Fecha},
                new CitaDisenador() { Hora = "17:00", Lugar = "Sala 2", Titulo="Cita 2", Fecha = eventoMiercoles.Fecha}
           };
            //Alexander McQueen
            items[4].Citas =
           new List<CitaDisenador>()
           {
                new CitaDisenador() { Hora = "09:00", Lugar = "Sala 1", Titulo="Cita 1", Fecha = eventoMartes.Fecha},
                new CitaDisenador() { Hora = "14:30", Lugar = "Sala 2", Titulo="Cita 2", Fecha = eventoMartes.Fecha},
                new CitaDisenador() { Hora = "17:00", Lugar = "Sala 3", Titulo="Cita 3", Fecha = eventoMartes.Fecha}
           };
            //Agatha Ruiz de la Prada
            items[5].Citas =
                  new List<CitaDisenador>()
                  {
                        new CitaDisenador() { Hora = "09:00", Lugar = "Sala 1", Titulo="Cita 1", Fecha = eventoJueves.Fecha},
                        new CitaDisenador() { Hora = "12:30", Lugar = "Sala 2", Titulo="Cita 2", Fecha = eventoMiercoles.Fecha},
                        new CitaDisenador() { Hora = "15:00", Lugar = "Sala 3", Titulo="Cita 3", Fecha = eventoMartes.Fecha}
                  };

            //AILANTO 2
            items[6].Citas =
           new List<CitaDisenador>()
           {
                new CitaDisenador() { Hora = "09:00", Lugar = "Sala 1", Titulo="Cita 1", Fecha = eventoMartes.Fecha}
           };
            //AILANTO 3
            items[7].Citas =
                new List<CitaDisenador>()
                {
                    new CitaDisenador() { Hora = "09:00", Lugar = "Sala 1", Titulo="Cita 1", Fecha = eventoMartes.Fecha}
                };
            //AILANTO 4
            items[8].Citas =
                new List<CitaDisenador>()
                {
                    new CitaDisenador() { Hora = "09:00", Lugar = "Sala 1", Titulo="Cita 1", Fecha = eventoMartes.Fecha}
                };
            //AILANTO 5
            items[9].Citas =
                new List<CitaDisenador>()
                {
                    new CitaDisenador() { Hora = "09:00", Lugar = "Sala 1", Titulo="Cita 1", Fecha = eventoMartes.Fecha}
                };
            // Indices 10 and 11 are the last two Ailanto entries, IDs 11 and 12. With these blocks
            // every index from 0 to 11 receives a non-empty Citas list.
            items[10].Citas =
                new List<CitaDisenador>()
                {
                    new CitaDisenador() { Hora = "09:00", Lugar = "Sala 1", Titulo="Cita 1", Fecha = eventoMartes.Fecha}
                };
            // Appointment lists keep insertion order, not chronological order: index 1 puts an
            // eventoJueves slot before an eventoMartes one, and index 2 puts 18:00 ahead of 13:00.
            // Hora is a zero-padded HH:mm string, so an ordinal string sort does give time order.
            items[11].Citas =
                new List<CitaDisenador>()
                {
                    new CitaDisenador() { Hora = "09:00", Lugar = "Sala 1", Titulo="Cita 1", Fecha = eventoMartes.Fecha}
                };
    

            // Copies the local list into the field element by element. The field is a separate
            // List holding the same Disenador objects, so a change made to a designer object is
            // seen by every query.
            this.items = new List<Disenador>();
            foreach (var item in items)
            {
                this.items.Add(item);
            }
        }

        /// <summary>
        /// Returns the first designer whose ID equals id, or null when none does, for example 0 or
        /// 13 given IDs 1 to 12. The lookup is a linear scan, and Task.FromResult means the awaited
        /// task is already complete.
        /// </summary>
        public async Task<Disenador> GetItemAsync(long id)
        {
            return await Task.FromResult(items.FirstOrDefault(s => s.ID == id));
        }


        /// <summary>
        /// forceRefresh is ignored because the data never changes. The result is the field's own
        /// List instance, so every call hands back the same object rather than a snapshot.
        /// </summary>
        public async Task<IEnumerable<Disenador>> GetItemsAsync(bool forceRefresh = false)
        {
            return await Task.FromResult(items);
        }

        /// <summary>
        /// Filters by exact, case-sensitive equality on Seccion, so "off" or "OFF " match nothing.
        /// For example, "MellaVo" yields only ID 4, "SAMSUNG EGO" yields IDs 5 and 6, and "OFF"
        /// yields the other nine. The Where is lazy and reruns over the field each time the result
        /// is enumerated.
        /// </summary>
        public async Task<IEnumerable<Disenador>> GetItemsBySectionAsync(string seccion)
        {
            return await Task.FromResult(items.Where(i => i.Seccion == seccion));
        }
    }
}
