/*
 * Chooses the row template for a Cita. CitaDisenadorTemplate is used when it has a DisenadorID;
 * otherwise CitaTemplate, which is also used for any item that is not a Cita.
 */
using ObleNor.Models;
using Xamarin.Forms;

namespace ObleNor.TemplatesSelector
{
    public class CitaTemplateSelector : DataTemplateSelector
    {
        public DataTemplate CitaDisenadorTemplate { get; set; }

        public DataTemplate CitaTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var template = CitaTemplate;

            if (item is Cita cita)
            {
                if (cita.DisenadorID.HasValue)
                    template = CitaDisenadorTemplate;
            }

            return template;
        }
    }
}
