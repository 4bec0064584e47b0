namespace ED.Shared.Controls.DataGrid
{
    /// <summary>
    /// The scan results grid; DataGridBehaviorFullRowSelectBehavior wires up only grids of this type.
    /// </summary>
    public class DataGridEx : System.Windows.Controls.DataGrid
    {
    }
}
