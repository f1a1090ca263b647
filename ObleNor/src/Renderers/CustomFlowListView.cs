/*
 * Subclasses the toolkit's FlowListView with no added behaviour, only an empty constructor.
 */
namespace ObleNor.Renderers
{
    public class CustomFlowListView : DLToolkit.Forms.Controls.FlowListView
    {
        public CustomFlowListView() { }
    }
}
