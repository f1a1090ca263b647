/*
 * Clears the ListView's selected item when the trigger fires, so the row can be selected again.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObleNor.Triggers
{
    public class DeselectListViewItemAction : TriggerAction<ListView>
    {
        protected override void Invoke(ListView sender)
        {
            sender.SelectedItem = null;
        }
    }
}
