// Stand-in for DLToolkit.Forms.Controls.FlowColumnExpand (DLToolkit.Forms.Controls.FlowListView package,
// which no feed serves): which cell of a last row that is not full spans the empty columns.
namespace DLToolkit.Forms.Controls
{
    public enum FlowColumnExpand
    {
        None,
        First,
        Last,
        Proportional,
        ProportionalFirst,
        ProportionalLast
    }
}
