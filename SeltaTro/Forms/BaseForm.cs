using System.Windows.Forms;

namespace SeltaTro.Forms
{
    /// <summary>
    /// Base of the library's main forms.
    /// </summary>
    public class BaseForm : Form
    {
    }
}
