using System.Windows.Forms;

namespace ExcelConverter
{
    /// <summary>
    /// The settings window.
    /// </summary>
    public class frmMain : Form
    {
    }
}
