using System.Windows.Forms;

namespace Solnetro.Forms
{
    /// <summary>
    /// 程序中所有窗体的基类。
    /// </summary>
    public class FrmBase : Form
    {
    }
}
