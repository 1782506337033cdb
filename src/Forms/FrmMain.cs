/*
 * Edits one face file held in _qqFaceFile and keeps the tab control as a mirror of that file's
 * group collection, one QQFaceTabPage per group. Menu commands change the file or the current
 * page. Group-level changes are followed by UpdateTabctrlQQFace, and selection or order changes
 * within one page are followed by UpdateStatus. UpdateTabctrlQQFace removes, creates and reorders
 * pages, refreshes every list, and ends in UpdateStatus, which rewrites the status labels and
 * enables commands from the tab count, the selected index and the selection size. QQFaceGroupAdded
 * from pages and FrmFace dialogs also rebuilds the tabs.
 */
using System;
using System.Windows.Forms;
using Solnetro.IO.QQ;

namespace Solnetro.Forms
{
    /// <summary>
    /// 主窗体：持有一个表情文件，每个分组显示为一个<see cref="QQFaceTabPage"/>。
    /// </summary>
    public partial class FrmMain : FrmBase
    {
        /// <summary>
        /// The single file this form edits; Open loads into this same instance, so each page that
        /// was handed this reference keeps pointing at the loaded data.
        /// </summary>
        private QQFaceFile _qqFaceFile = new QQFaceFile();

        public FrmMain()
        {
            this.InitializeComponent();
            // Builds pages for the groups the new file starts with and sets the first menu states;
            // otherwise every command would keep the designer default of enabled.
            this.UpdateTabctrlQQFace();
        }

        /// <summary>
        /// Null when no tab is selected; each handler that dereferences it is reached through a
        /// menu item that UpdateStatus disables when it is null.
        /// </summary>
        private QQFaceTabPage CurrentPage
        {
            get { return this.tabctrlQQFace.SelectedTab as QQFaceTabPage; }
        }

        /// <summary>
        /// 使选项卡与表情文件的分组一致：每个分组一页，顺序相同，并刷新每页的表情列表。
        /// </summary>
        public void UpdateTabctrlQQFace()
        {
            // Remembered before pages are removed or reinserted so that the same tab can be
            // reselected at the end.
            QQFaceTabPage selected = this.CurrentPage;
            QQFaceGroupCollection groups = this._qqFaceFile.GroupCollection;
            // 焦点先移到选项卡控件：Mono 移除持有焦点的页时，会读取已失效的选中索引。
            this.tabctrlQQFace.Focus();

            // Walks backwards so that RemoveAt(i) does not shift indices still to be visited.
            // Example: with pages A, B, C and group B deleted, i=2 keeps C, i=1 removes and
            // disposes B, and i=0 keeps A.
            for (int i = this.tabctrlQQFace.TabPages.Count - 1; i >= 0; i--)
            {
                QQFaceTabPage page = (QQFaceTabPage)this.tabctrlQQFace.TabPages[i];
                if (!groups.Exists(group => group == page.QQFaceGroup))
                {
                    this.tabctrlQQFace.TabPages.RemoveAt(i);
                    page.Dispose();
                }
            }

            // Makes page i show group i: a missing page is created and inserted at i, and a page
            // at another index is removed and reinserted at i. Example: groups [X, Y] with pages
            // [Y, X]; at i=0 X's page is at index 1, so it moves to 0, giving [X, Y]; at i=1 Y's
            // page is already in place.
            for (int i = 0; i < groups.Count; i++)
            {
                QQFaceTabPage page = this.FindTabPage(groups[i]);
                if (page == null)
                {
                    // Wires the page to this form and the shared file, so its group-added and
                    // selection events reach the handlers that rebuild tabs and refresh the status
                    // bar.
                    page = new QQFaceTabPage(groups[i].Name);
                    page.Owner = this;
                    page.QQFaceFile = this._qqFaceFile;
                    page.QQFaceGroupAdded += this.frm_QQFaceGroupAdded;
                    page.SelectedQQFaceChanged += this.tabPage_SelectedQQFaceChanged;
                    // 先创建句柄，分组的后台线程才经 Invoke 在界面线程填充列表，不与下面的 UpdateList 同时填充。
                    page.CreateControl();
                    this.tabctrlQQFace.TabPages.Insert(i, page);
                    page.QQFaceGroup = groups[i];
                }
                else if (this.tabctrlQQFace.TabPages.IndexOf(page) != i)
                {
                    this.tabctrlQQFace.TabPages.Remove(page);
                    this.tabctrlQQFace.TabPages.Insert(i, page);
                }
                // Runs for existing pages too, because callers use this method after faces are
                // added to or moved within a group, not only after group changes.
                page.UpdateList();
            }

            // The saved tab is restored only if it survived the removal pass; otherwise the tab
            // control's own selection stands.
            if (selected != null && this.tabctrlQQFace.TabPages.Contains(selected))
            {
                this.tabctrlQQFace.SelectedTab = selected;
            }
            // Mono 移除、插入页后不更新页的显示；TabPage.Visible 在 Mono 中无效，故经 Control 设置。
            foreach (Control page in this.tabctrlQQFace.TabPages)
            {
                page.Visible = page == this.tabctrlQQFace.SelectedTab;
            }
            // Runs last so that labels and menu states reflect the final pages and selection.
            this.UpdateStatus();
        }

        /// <summary>
        /// Linear search; a null result tells UpdateTabctrlQQFace that the group still needs a
        /// page.
        /// </summary>
        private QQFaceTabPage FindTabPage(QQFaceGroup group)
        {
            foreach (QQFaceTabPage page in this.tabctrlQQFace.TabPages)
            {
                if (page.QQFaceGroup == group) { return page; }
            }
            return null;
        }

        /// <summary>
        /// 更新状态栏，并按当前分组与选中的表情启用命令。
        /// </summary>
        private void UpdateStatus()
        {
            QQFaceTabPage page = this.CurrentPage;
            int groupCount = this.tabctrlQQFace.TabCount;
            // Example: with three tabs and index 1 selected, MoveForward (1 > 0) and MoveBack (1 <
            // 2) are both enabled; with index 2, MoveBack is off. With no tabs, hasGroup is false
            // and every group command is off.
            int index = this.tabctrlQQFace.SelectedIndex;
            bool hasGroup = page != null;
            int faceCount = hasGroup ? page.DisplayedQQFaceCount : 0;
            int selectedCount = hasGroup ? page.SelectedQQFaceCount : 0;

            this.lblGroupCount.Text = string.Format("分组：{0}", groupCount);
            this.lblFaceCount.Text = string.Format("表情：{0}", faceCount);
            this.lblSelectedCount.Text = string.Format("选中：{0}", selectedCount);

            this.menuFileSave.Enabled = groupCount > 0;
            this.menuFileOutput.Enabled = groupCount > 0;
            this.menuGroupRemove.Enabled = hasGroup;
            // Moving faces before removal needs at least one other group to receive them.
            this.menuGroupRemoveMove.Enabled = hasGroup && groupCount > 1;
            this.menuGroupMoveForward.Enabled = hasGroup && index > 0;
            this.menuGroupMoveBack.Enabled = hasGroup && index < groupCount - 1;
            this.menuGroupSave.Enabled = hasGroup;
            this.menuGroupOutput.Enabled = hasGroup;
            this.menuFaceAdd.Enabled = hasGroup;
            this.menuFaceAddRange.Enabled = hasGroup;
            this.menuFaceMod.Enabled = selectedCount == 1;
            this.menuFaceDel.Enabled = selectedCount > 0;
            // page cannot be null here: selectedCount > 0 only when hasGroup is true, and && skips
            // the property read otherwise.
            this.menuFaceMoveForward.Enabled = selectedCount > 0 && !page.IsSelectedFirstQQFace;
            this.menuFaceMoveBack.Enabled = selectedCount > 0 && !page.IsSelectedLastQQFace;
            this.menuFaceSelectAll.Enabled = faceCount > 0;
            this.menuFaceSave.Enabled = selectedCount > 0;
            this.menuFaceOutput.Enabled = selectedCount > 0;
        }

        /// <summary>
        /// 添加分组并选中它的选项卡；分组名称已经存在时只给出提示。
        /// </summary>
        internal void AddGroup(string name)
        {
            // Names are checked before Add, so this method never adds a second group with an
            // existing name.
            if (this._qqFaceFile.GroupCollection.Contains(name))
            {
                MessageBox.Show("分组名称已经存在。", "QQ表情管理", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            QQFaceGroup group = this._qqFaceFile.GroupCollection.Add(name);
            this.UpdateTabctrlQQFace();
            // The new group's page exists only after UpdateTabctrlQQFace has created it, so the
            // selection has to follow the rebuild.
            this.tabctrlQQFace.SelectedTab = this.FindTabPage(group);
        }

        #region 表单事件

        private void FrmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Lets the file object discard its temporary data once the window is closed.
            this._qqFaceFile.ClearTemp();
        }

        private void tabctrlQQFace_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateStatus();
        }

        private void tabPage_SelectedQQFaceChanged(object sender, EventArgs e)
        {
            this.UpdateStatus();
        }

        /// <summary>
        /// A group created from a page or from FrmFace needs its own tab, so the whole tab set is
        /// rebuilt.
        /// </summary>
        private void frm_QQFaceGroupAdded(object sender, QQFaceGroupAddedEventArgs e)
        {
            this.UpdateTabctrlQQFace();
        }

        private void menuFileOpen_Click(object sender, EventArgs e)
        {
            if (this.ofdlgQQFaceFile.ShowDialog() == DialogResult.OK)
            {
                // A failure is reported, but the tabs are still rebuilt so that they match
                // whatever state Decompress left in the file.
                if (!this._qqFaceFile.Decompress(this.ofdlgQQFaceFile.FileName))
                {
                    MessageBox.Show("无法打开表情文件。", "QQ表情管理", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                this.UpdateTabctrlQQFace();
            }
        }

        private void menuFileSave_Click(object sender, EventArgs e)
        {
            if (this.sfdlgQQFaceFile.ShowDialog() == DialogResult.OK)
            {
                this._qqFaceFile.Compress(this.sfdlgQQFaceFile.FileName);
            }
        }

        private void menuFileOutput_Click(object sender, EventArgs e)
        {
            if (this.fbdlgOutput.ShowDialog() == DialogResult.OK)
            {
                this._qqFaceFile.OutputImage(this.fbdlgOutput.SelectedPath);
            }
        }

        private void menuFileExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Rebuilt on each opening so the submenu lists the current groups other than the current
        /// one. Clearing comes before the null check so that stale items never remain. Each item's
        /// Tag carries its target group.
        /// </summary>
        private void menuGroup_DropDownOpening(object sender, EventArgs e)
        {
            this.menuGroupRemoveMove.DropDownItems.Clear();
            if (this.CurrentPage == null) { return; }
            foreach (QQFaceGroup group in this._qqFaceFile.GroupCollection)
            {
                if (group != this.CurrentPage.QQFaceGroup)
                {
                    ToolStripItem item = this.menuGroupRemoveMove.DropDownItems.Add(group.Name);
                    item.Tag = group;
                    item.Click += this.menuGroupRemoveMoveTo_Click;
                }
            }
        }

        private void menuGroupAdd_Click(object sender, EventArgs e)
        {
            // FrmInput returns OK only with non-blank trimmed text, so AddGroup never receives an
            // empty name from here.
            using (FrmInput frm = new FrmInput("添加新的分组", "分组名："))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    this.AddGroup(frm.Value);
                }
            }
        }

        private void menuGroupRemove_Click(object sender, EventArgs e)
        {
            QQFaceGroup group = this.CurrentPage.QQFaceGroup;
            if (MessageBox.Show(string.Format("确定要删除分组“{0}”吗？", group.Name), "QQ表情管理", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The tabs are rebuilt afterwards so the removal pass disposes this group's page.
                this._qqFaceFile.RemoveGroup(group);
                this.UpdateTabctrlQQFace();
            }
        }

        private void menuGroupRemoveMoveTo_Click(object sender, EventArgs e)
        {
            // sender is an item built in menuGroup_DropDownOpening, and its Tag is the destination
            // group.
            this._qqFaceFile.RemoveGroup(this.CurrentPage.QQFaceGroup, (QQFaceGroup)((ToolStripItem)sender).Tag);
            this.UpdateTabctrlQQFace();
        }

        private void menuGroupMoveForward_Click(object sender, EventArgs e)
        {
            this._qqFaceFile.MoveGroupForward(this.CurrentPage.QQFaceGroup);
            // The rebuild's ordering pass moves the page to the group's new index and keeps it
            // selected.
            this.UpdateTabctrlQQFace();
        }

        private void menuGroupMoveBack_Click(object sender, EventArgs e)
        {
            this._qqFaceFile.MoveGroupBack(this.CurrentPage.QQFaceGroup);
            this.UpdateTabctrlQQFace();
        }

        private void menuGroupSave_Click(object sender, EventArgs e)
        {
            if (this.sfdlgQQFaceFile.ShowDialog() == DialogResult.OK)
            {
                this._qqFaceFile.Compress(this.sfdlgQQFaceFile.FileName, this.CurrentPage.QQFaceGroup);
            }
        }

        private void menuGroupOutput_Click(object sender, EventArgs e)
        {
            if (this.fbdlgOutput.ShowDialog() == DialogResult.OK)
            {
                this._qqFaceFile.OutputImage(this.fbdlgOutput.SelectedPath, this.CurrentPage.QQFaceGroup);
            }
        }

        private void menuFaceAdd_Click(object sender, EventArgs e)
        {
            using (FrmFace frm = new FrmFace(this.CurrentPage.QQFaceGroup, this._qqFaceFile))
            {
                // The dialog may create a group, so its event is wired before ShowDialog. Tabs are
                // rebuilt again on OK to show the added face.
                frm.QQFaceGroupAdded += this.frm_QQFaceGroupAdded;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    this.UpdateTabctrlQQFace();
                }
            }
        }

        private void menuFaceAddRange_Click(object sender, EventArgs e)
        {
            if (this.ofdlgQQFaceImage.ShowDialog() == DialogResult.OK)
            {
                // Every file picked in the multi-select dialog goes to the current group in one
                // call.
                this._qqFaceFile.AddImage(this.ofdlgQQFaceImage.FileNames, this.CurrentPage.QQFaceGroup);
                this.UpdateTabctrlQQFace();
            }
        }

        private void menuFaceMod_Click(object sender, EventArgs e)
        {
            this.CurrentPage.ModifyQQFace();
        }

        private void menuFaceDel_Click(object sender, EventArgs e)
        {
            this.CurrentPage.DeleteQQFace();
            // Face deletions and moves touch only the current page, so a status refresh suffices
            // instead of a full tab rebuild.
            this.UpdateStatus();
        }

        private void menuFaceMoveForward_Click(object sender, EventArgs e)
        {
            this.CurrentPage.MoveForwardQQFace();
            this.UpdateStatus();
        }

        private void menuFaceMoveBack_Click(object sender, EventArgs e)
        {
            this.CurrentPage.MoveBackQQFace();
            this.UpdateStatus();
        }

        private void menuFaceSelectAll_Click(object sender, EventArgs e)
        {
            this.CurrentPage.SelectAllQQFace();
            this.UpdateStatus();
        }

        private void menuFaceSave_Click(object sender, EventArgs e)
        {
            if (this.sfdlgQQFaceFile.ShowDialog() == DialogResult.OK)
            {
                // Only the selected faces are written, together with the group they belong to.
                this._qqFaceFile.Compress(this.sfdlgQQFaceFile.FileName, this.CurrentPage.SelectedQQFaces, this.CurrentPage.QQFaceGroup);
            }
        }

        private void menuFaceOutput_Click(object sender, EventArgs e)
        {
            if (this.fbdlgOutput.ShowDialog() == DialogResult.OK)
            {
                this._qqFaceFile.OutputImage(this.fbdlgOutput.SelectedPath, this.CurrentPage.SelectedQQFaces, this.CurrentPage.QQFaceGroup);
            }
        }

        #endregion
    }
}
