using System.Windows.Forms;

namespace JALBETIX.Windows.Forms
{
    public class ExNumericUpDown : NumericUpDown
    {
    }
}
