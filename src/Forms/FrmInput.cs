/*
 * Shows a modal prompt with caller-supplied title and label text. Blank input leaves the dialog
 * open.
 */
using System;
using System.Windows.Forms;

namespace Solnetro.Forms
{
    /// <summary>
    /// 输入一行文字的对话框；只有文字不为空白时才以 OK 关闭。
    /// </summary>
    public partial class FrmInput : FrmBase
    {
        /// <summary>
        /// 获取去掉首尾空白后的输入值。
        /// </summary>
        public string Value
        {
            get { return this.tboxValue.Text.Trim(); }
        }

        public FrmInput(string title, string prompt)
        {
            this.InitializeComponent();

            this.Text = title;
            this.lblPrompt.Text = prompt;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // btnOK has no DialogResult of its own, so leaving it unset here keeps the dialog
            // open.
            if (this.Value.Length > 0)
            {
                this.DialogResult = DialogResult.OK;
            }
        }
    }
}
