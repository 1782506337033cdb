/*
 * Dialog for adding a new custom face image to a QQFaceFile, or for changing an existing face's
 * group, name and shortcut. The group constructor fills the drop-down from the file's groups. The
 * face constructor chains to it, then preloads the face's values and locks image choice. The
 * shortcut box's Tag is a flag meaning it holds real user text, and setTboxShortCutKeyDefaultText
 * uses that flag to swap a gray hint in or out. OK writes the values into the face and its group.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Solnetro.IO.QQ;

namespace Solnetro.Forms
{
    public partial class FrmFace : FrmBase
    {
        /// <summary>
        /// Face file given to the constructor; OK creates new faces in it and the new-group link
        /// adds groups to it.
        /// </summary>
        private QQFaceFile _qqFaceFile;

        /// <summary>
        /// Raised after the link adds a group and carries the entered name.
        /// </summary>
        public event EventHandler<QQFaceGroupAddedEventArgs> QQFaceGroupAdded;


        /// <summary>
        /// Stays null in add mode until OK creates a face; in edit mode the constructor sets it.
        /// </summary>
        public QQFace QQFace { get; protected set; }

        /// <summary>
        /// When face is null, a null group is passed so the chained constructor can finish and the
        /// check below throws ArgumentNullException instead of failing on face.Group.
        /// </summary>
        public FrmFace(QQFace face, QQFaceFile faceFile)
            : this(face == null ? null : face.Group, faceFile)
        {
            if (face == null) { throw new ArgumentNullException("face", "参数值不能为空。"); }

            this.QQFace = face;
            // In edit mode the image cannot be replaced; only group, shortcut and name change.
            this.btnBrowse.Enabled = false;
            this.picBoxReview.ImageLocation = this.QQFace.OrgFile;
            this.cboxGroup.SelectedItem = this.QQFace.Group;
            this.tboxShortCutKey.Text = this.QQFace.ShortCutKey;
            this.tboxFaceName.Text = this.QQFace.Name;
        }

        /// <summary>
        /// Gray hint shown while the shortcut box is empty and unfocused; it is never saved because
        /// the Tag flag stays false while it is shown.
        /// </summary>
        private string _tboxShortCutKeyDefaultText = "最多六个字符";
        public FrmFace(QQFaceGroup currGroup, QQFaceFile faceFile)
        {
            if (faceFile == null) { throw new ArgumentNullException("faceFile", "参数值不能为空。"); }
            // An empty group list is rejected here because every face saved by OK is put into the
            // selected group.
            if (faceFile.GroupCollection.Count == 0) { throw new ArgumentException("至少应该包含一个分组值。", "faceFile"); }

            this.InitializeComponent();

            this._qqFaceFile = faceFile;
            QQFaceGroup[] qqGroups = new QQFaceGroup[faceFile.GroupCollection.Count];
            this._qqFaceFile.GroupCollection.CopyTo(qqGroups); // 这里不可以直接使用AddRange
            this.cboxGroup.Items.AddRange(qqGroups);

            this.cboxGroup.SelectedItem = currGroup;
        }

        #region 表单事件

        private void FrmFace_Load(object sender, EventArgs e)
        {
            // Replaces the designer's string Tag with a real bool, true only when an edited face
            // already has a shortcut, so that shortcut is kept and every other case gets the hint.
            this.tboxShortCutKey.Tag = (this.QQFace != null && this.QQFace.ShortCutKey.Length > 0);
            this.setTboxShortCutKeyDefaultText();
        }

        private void setTboxShortCutKeyDefaultText()
        {
            if (this.tboxShortCutKey.Tag == null) { return; }

            bool flag = Convert.ToBoolean(this.tboxShortCutKey.Tag);
            if (flag == false)
            {
                // A focused box is cleared so the user types into empty text; an unfocused one
                // shows the gray hint. A true flag leaves the text alone.
                if (this.tboxShortCutKey == this.ActiveControl)
                {
                    this.tboxShortCutKey.Text = String.Empty;
                }
                else
                {
                    this.tboxShortCutKey.Text = _tboxShortCutKeyDefaultText;
                    this.tboxShortCutKey.ForeColor = System.Drawing.Color.Gray;
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.QQFace == null && this.tboxImagePath.Text.Trim().Length == 0)
            {
                // With no existing face and no image path there is nothing to save; Ignore
                // replaces the OK set by the button's own DialogResult, so the caller can tell
                // nothing was added.
                this.DialogResult = DialogResult.Ignore;
            }
            else
            {
                if (this.QQFace == null)
                {
                    this.QQFace = this._qqFaceFile.AddImage(this.tboxImagePath.Text, (QQFaceGroup)this.cboxGroup.SelectedItem);
                }
                else
                {
                    this.QQFace.Group = (QQFaceGroup)this.cboxGroup.SelectedItem;
                }
                this.QQFace.Name = this.tboxFaceName.Text;
                // The hint text is never saved as a shortcut; an emptied box clears it.
                this.QQFace.ShortCutKey = (bool)this.tboxShortCutKey.Tag ? this.tboxShortCutKey.Text : String.Empty;
                // Puts the face into the collection of the group it now points to, without adding
                // it twice.
                if (this.QQFace.Group.QQFaceCollection.Contains(QQFace) == false)
                {
                    this.QQFace.Group.QQFaceCollection.Add(QQFace);
                }
            }

            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void tboxShortCutKey_Enter(object sender, EventArgs e)
        {
            // Colour is reset first so that text typed after the hint is cleared is not gray.
            this.tboxShortCutKey.ForeColor = System.Drawing.SystemColors.ControlText;
            this.setTboxShortCutKeyDefaultText();
        }

        private void tboxShortCutKey_Leave(object sender, EventArgs e)
        {
            // The trimmed text sets the flag, so a box holding only spaces counts as empty and
            // gets the hint back.
            this.tboxShortCutKey.Text = this.tboxShortCutKey.Text.Trim();
            this.tboxShortCutKey.Tag = (this.tboxShortCutKey.Text.Length > 0);
            this.setTboxShortCutKeyDefaultText();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            DialogResult dr = this.ofdlgQQFaceImage.ShowDialog();
            if (dr == DialogResult.OK)
            {
                this.tboxImagePath.Text = this.ofdlgQQFaceImage.FileName;
                this.picBoxReview.ImageLocation = this.ofdlgQQFaceImage.FileName;
                this.tboxFaceName.Text = Path.GetFileNameWithoutExtension(this.ofdlgQQFaceImage.FileName);
                // The shortcut is the first six characters of the name, matching the box's
                // MaxLength; "happy_face.gif" gives name "happy_face" and shortcut "happy_".
                if (this.tboxFaceName.Text.Length > 6) { this.tboxShortCutKey.Text = this.tboxFaceName.Text.Substring(0, 6); }
                else { this.tboxShortCutKey.Text = this.tboxFaceName.Text; }
                this.tboxShortCutKey.ForeColor = System.Drawing.SystemColors.ControlText;
                // Marks the prefilled shortcut as real text so Enter keeps it and OK saves it.
                this.tboxShortCutKey.Tag = (this.tboxShortCutKey.Text.Length > 0);
            }
        }

        private void linkGrpAdd_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (FrmInput frm = new FrmInput("添加新的分组", "分组名：")) {
                DialogResult dr = frm.ShowDialog();
                if (dr == System.Windows.Forms.DialogResult.OK)
                {
                    // A name already in the file is refused with a message and nothing changes.
                    if (this._qqFaceFile.GroupCollection.Contains(frm.Value) == true)
                    {
                        System.Windows.Forms.MessageBox.Show("分组名称已经存在。", "QQ表情管理", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        // The group is added to the file, the drop-down and the selection before
                        // the event fires.
                        QQFaceGroup grp = this._qqFaceFile.GroupCollection.Add(frm.Value);
                        this.cboxGroup.Items.Add(grp);
                        this.cboxGroup.SelectedItem = grp;
                        if (this.QQFaceGroupAdded != null)
                        {
                            this.QQFaceGroupAdded(this, new QQFaceGroupAddedEventArgs(frm.Value));
                        }
                    }
                }
            }
        }

        #endregion
    }
}
