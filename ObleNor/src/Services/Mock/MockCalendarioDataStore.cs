/*
 * Supplies a fixed in-memory calendar of three events, on 2, 4 and 5 July 2019, each holding its
 * appointments, all built once in the constructor. Each appointment also points back to its event,
 * so the data can be walked in both directions. GetItemsAsync returns the same list on every call,
 * and lookup by id returns null.
 */
using ObleNor.Models;
using ObleNor.Resources;
using ObleNor.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ObleNor.Services.Mock
{
    internal class MockCalendarioDataStore : IDataStore<Evento>
    {
        /// <summary>
        /// Filled once in the constructor and handed out as-is, so every caller gets the same list
        /// instance.
        /// </summary>
        List<Evento> items;

        public MockCalendarioDataStore()
        {
            var cita1 = new Cita { ID = 1, Hora = "11:30 H", Lugar = "Sala: Samsung EGO", Titulo = "LHSY-Studio. Samsung EGO Innovation Project", DisenadorID = 1 };
            var cita2 = new Cita { ID = 2, Hora = "13:00 H", Lugar = "Sala: AAAAAAA", Titulo = "AAAAAA. Samsung EGO Innovation Project", DisenadorID = 2 };
            var cita3 = new Cita { ID = 3, Hora = "12:00 H", Lugar = "Sala: BBBBBB", Titulo = "BBBBB. Samsung EGO Innovation Project", DisenadorID = 3 };
            var cita4 = new Cita { ID = 4, Hora = "14:30 H", Lugar = "Sala: CCCCC", Titulo = "CCCCC. Samsung EGO Innovation Project", DisenadorID = 4 };
            var cita5 = new Cita { ID = 5, Hora = "17:00 H", Lugar = "Sala: DDDDD", Titulo = "DDDDD. Samsung EGO Innovation Project", DisenadorID = 7 };
            // A null DisenadorID means the appointment has no designer attached; cita55 and cita6
            // cover this case.
            var cita55 = new Cita { ID = 55, Hora = "19:00 H", Lugar = "Sala: 55555", Titulo = "55555. Samsung EGO Innovation Project", DisenadorID = null };
            var cita6 = new Cita { ID = 6, Hora = "18:00 H", Lugar = "Sala: EEEEE", Titulo = "EEEEE. Samsung EGO Innovation Project", DisenadorID=null };

            var evento1 = new Evento { Fecha = new DateTime(2019, 7, 2), Citas = new List<Cita>() { cita1, cita2 }, Seccion = AppResources.SECCION_PELSALIN };
            var evento2 = new Evento { Fecha = new DateTime(2019, 7, 4), Citas = new List<Cita>() { cita3, cita4,cita5, cita55 }, Seccion = AppResources.SECCION_OFF };
            var evento3 = new Evento { Fecha = new DateTime(2019, 7, 5), Citas = new List<Cita>() { cita6 }, Seccion = AppResources.SECCION_SAMSUNGEGO };
            // Back-references can only be set now, because each Evento is created with a Cita list
            // and the Cita objects had to exist first.
            cita1.Evento = evento1;
            cita2.Evento = evento1;
            cita3.Evento = evento2;
            cita4.Evento = evento2;
            cita5.Evento = evento2;
            cita55.Evento = evento2;
            cita6.Evento = evento3;
            var _itemss = new List<Evento>();
            _itemss.Add(evento1);
            _itemss.Add(evento2);
            _itemss.Add(evento3);
            // The events are copied one by one into the field, keeping the same three events in
            // the same order.
            items = new List<Evento>();
            foreach (var item in _itemss)
            {
                items.Add(item);
            }

        }

        public async Task<Evento> GetItemAsync(long id)
        {
            // Declared async with no await, so it yields a completed task holding null.
            return null;
        }

        public async Task<IEnumerable<Evento>> GetItemsAsync(bool forceRefresh = false)
        {
            return await Task.FromResult(items);
        }
    }
}
