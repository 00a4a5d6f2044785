/*
 * Text column for data grids that starts read-only, so its cells only display values.
 */
using System.Windows.Controls;

namespace Mitero.UI.Component
{
    public class DataGridLabelColumn : DataGridTextColumn
    {
        public DataGridLabelColumn() : base()
        {
            IsReadOnly = true;
        }
    }
}
