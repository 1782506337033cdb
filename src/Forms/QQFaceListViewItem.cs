/*
 * List row that carries a QQFace and keeps the row's caption in step with it: assigning a non-null
 * face copies its ShortCutKey into Text, while assigning null leaves the caption unchanged.
 */
using System.Windows.Forms;
using Solnetro.IO.QQ;

namespace Solnetro.Forms
{
    internal class QQFaceListViewItem : ListViewItem
    {

        private QQFace _qqFace;

        public QQFace QQFace
        {
            get { return _qqFace; }
            set
            {
                _qqFace = value;
                if (_qqFace != null)
                {
                    this.Text = _qqFace.ShortCutKey;
                }
            }
        }

        public QQFaceListViewItem() : base() { }

        public QQFaceListViewItem(string text) : base(text) { }

    }
}
