namespace Solnetro.Forms
{
    partial class FrmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.menuMain = new System.Windows.Forms.MenuStrip();
            this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileSave = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileOutput = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.menuGroupAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.menuGroupRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.menuGroupRemoveMove = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuGroupMoveForward = new System.Windows.Forms.ToolStripMenuItem();
            this.menuGroupMoveBack = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.menuGroupSave = new System.Windows.Forms.ToolStripMenuItem();
            this.menuGroupOutput = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFace = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFaceAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFaceAddRange = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFaceMod = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFaceDel = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFaceMoveForward = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFaceMoveBack = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFaceSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.menuFaceSave = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFaceOutput = new System.Windows.Forms.ToolStripMenuItem();
            this.tabctrlQQFace = new System.Windows.Forms.TabControl();
            this.statusMain = new System.Windows.Forms.StatusStrip();
            this.lblGroupCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblFaceCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblSelectedCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.ofdlgQQFaceFile = new System.Windows.Forms.OpenFileDialog();
            this.sfdlgQQFaceFile = new System.Windows.Forms.SaveFileDialog();
            this.fbdlgOutput = new System.Windows.Forms.FolderBrowserDialog();
            this.ofdlgQQFaceImage = new System.Windows.Forms.OpenFileDialog();
            this.menuMain.SuspendLayout();
            this.statusMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuMain
            // 
            this.menuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.menuFile,
                this.menuGroup,
                this.menuFace});
            this.menuMain.Location = new System.Drawing.Point(0, 0);
            this.menuMain.Name = "menuMain";
            this.menuMain.Size = new System.Drawing.Size(584, 25);
            this.menuMain.TabIndex = 0;
            // 
            // menuFile
            // 
            this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.menuFileOpen,
                this.menuFileSave,
                this.menuFileOutput,
                this.toolStripSeparator1,
                this.menuFileExit});
            this.menuFile.Name = "menuFile";
            this.menuFile.Size = new System.Drawing.Size(60, 21);
            this.menuFile.Text = "文件(&F)";
            // 
            // menuFileOpen
            // 
            this.menuFileOpen.Name = "menuFileOpen";
            this.menuFileOpen.Size = new System.Drawing.Size(220, 22);
            this.menuFileOpen.Text = "打开(&O)...";
            this.menuFileOpen.Click += new System.EventHandler(this.menuFileOpen_Click);
            // 
            // menuFileSave
            // 
            this.menuFileSave.Name = "menuFileSave";
            this.menuFileSave.Size = new System.Drawing.Size(220, 22);
            this.menuFileSave.Text = "保存为表情包(&S)...";
            this.menuFileSave.Click += new System.EventHandler(this.menuFileSave_Click);
            // 
            // menuFileOutput
            // 
            this.menuFileOutput.Name = "menuFileOutput";
            this.menuFileOutput.Size = new System.Drawing.Size(220, 22);
            this.menuFileOutput.Text = "导出全部图片(&E)...";
            this.menuFileOutput.Click += new System.EventHandler(this.menuFileOutput_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(217, 6);
            // 
            // menuFileExit
            // 
            this.menuFileExit.Name = "menuFileExit";
            this.menuFileExit.Size = new System.Drawing.Size(220, 22);
            this.menuFileExit.Text = "退出(&X)";
            this.menuFileExit.Click += new System.EventHandler(this.menuFileExit_Click);
            // 
            // menuGroup
            // 
            this.menuGroup.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.menuGroupAdd,
                this.menuGroupRemove,
                this.menuGroupRemoveMove,
                this.toolStripSeparator2,
                this.menuGroupMoveForward,
                this.menuGroupMoveBack,
                this.toolStripSeparator3,
                this.menuGroupSave,
                this.menuGroupOutput});
            this.menuGroup.Name = "menuGroup";
            this.menuGroup.Size = new System.Drawing.Size(60, 21);
            this.menuGroup.Text = "分组(&G)";
            this.menuGroup.DropDownOpening += new System.EventHandler(this.menuGroup_DropDownOpening);
            // 
            // menuGroupAdd
            // 
            this.menuGroupAdd.Name = "menuGroupAdd";
            this.menuGroupAdd.Size = new System.Drawing.Size(220, 22);
            this.menuGroupAdd.Text = "添加分组(&A)...";
            this.menuGroupAdd.Click += new System.EventHandler(this.menuGroupAdd_Click);
            // 
            // menuGroupRemove
            // 
            this.menuGroupRemove.Name = "menuGroupRemove";
            this.menuGroupRemove.Size = new System.Drawing.Size(220, 22);
            this.menuGroupRemove.Text = "删除分组(&D)";
            this.menuGroupRemove.Click += new System.EventHandler(this.menuGroupRemove_Click);
            // 
            // menuGroupRemoveMove
            // 
            this.menuGroupRemoveMove.Name = "menuGroupRemoveMove";
            this.menuGroupRemoveMove.Size = new System.Drawing.Size(220, 22);
            this.menuGroupRemoveMove.Text = "删除分组并移动表情到(&M)";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(217, 6);
            // 
            // menuGroupMoveForward
            // 
            this.menuGroupMoveForward.Name = "menuGroupMoveForward";
            this.menuGroupMoveForward.Size = new System.Drawing.Size(220, 22);
            this.menuGroupMoveForward.Text = "向前移动(&F)";
            this.menuGroupMoveForward.Click += new System.EventHandler(this.menuGroupMoveForward_Click);
            // 
            // menuGroupMoveBack
            // 
            this.menuGroupMoveBack.Name = "menuGroupMoveBack";
            this.menuGroupMoveBack.Size = new System.Drawing.Size(220, 22);
            this.menuGroupMoveBack.Text = "向后移动(&B)";
            this.menuGroupMoveBack.Click += new System.EventHandler(this.menuGroupMoveBack_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(217, 6);
            // 
            // menuGroupSave
            // 
            this.menuGroupSave.Name = "menuGroupSave";
            this.menuGroupSave.Size = new System.Drawing.Size(220, 22);
            this.menuGroupSave.Text = "导出分组为表情包(&S)...";
            this.menuGroupSave.Click += new System.EventHandler(this.menuGroupSave_Click);
            // 
            // menuGroupOutput
            // 
            this.menuGroupOutput.Name = "menuGroupOutput";
            this.menuGroupOutput.Size = new System.Drawing.Size(220, 22);
            this.menuGroupOutput.Text = "导出分组图片(&E)...";
            this.menuGroupOutput.Click += new System.EventHandler(this.menuGroupOutput_Click);
            // 
            // menuFace
            // 
            this.menuFace.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.menuFaceAdd,
                this.menuFaceAddRange,
                this.toolStripSeparator4,
                this.menuFaceMod,
                this.menuFaceDel,
                this.menuFaceMoveForward,
                this.menuFaceMoveBack,
                this.menuFaceSelectAll,
                this.toolStripSeparator5,
                this.menuFaceSave,
                this.menuFaceOutput});
            this.menuFace.Name = "menuFace";
            this.menuFace.Size = new System.Drawing.Size(60, 21);
            this.menuFace.Text = "表情(&E)";
            // 
            // menuFaceAdd
            // 
            this.menuFaceAdd.Name = "menuFaceAdd";
            this.menuFaceAdd.Size = new System.Drawing.Size(220, 22);
            this.menuFaceAdd.Text = "添加表情(&A)...";
            this.menuFaceAdd.Click += new System.EventHandler(this.menuFaceAdd_Click);
            // 
            // menuFaceAddRange
            // 
            this.menuFaceAddRange.Name = "menuFaceAddRange";
            this.menuFaceAddRange.Size = new System.Drawing.Size(220, 22);
            this.menuFaceAddRange.Text = "批量添加表情(&R)...";
            this.menuFaceAddRange.Click += new System.EventHandler(this.menuFaceAddRange_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(217, 6);
            // 
            // menuFaceMod
            // 
            this.menuFaceMod.Name = "menuFaceMod";
            this.menuFaceMod.Size = new System.Drawing.Size(220, 22);
            this.menuFaceMod.Text = "修改(&M)...";
            this.menuFaceMod.Click += new System.EventHandler(this.menuFaceMod_Click);
            // 
            // menuFaceDel
            // 
            this.menuFaceDel.Name = "menuFaceDel";
            this.menuFaceDel.Size = new System.Drawing.Size(220, 22);
            this.menuFaceDel.Text = "删除(&D)";
            this.menuFaceDel.Click += new System.EventHandler(this.menuFaceDel_Click);
            // 
            // menuFaceMoveForward
            // 
            this.menuFaceMoveForward.Name = "menuFaceMoveForward";
            this.menuFaceMoveForward.Size = new System.Drawing.Size(220, 22);
            this.menuFaceMoveForward.Text = "向前移动(&F)";
            this.menuFaceMoveForward.Click += new System.EventHandler(this.menuFaceMoveForward_Click);
            // 
            // menuFaceMoveBack
            // 
            this.menuFaceMoveBack.Name = "menuFaceMoveBack";
            this.menuFaceMoveBack.Size = new System.Drawing.Size(220, 22);
            this.menuFaceMoveBack.Text = "向后移动(&B)";
            this.menuFaceMoveBack.Click += new System.EventHandler(this.menuFaceMoveBack_Click);
            // 
            // menuFaceSelectAll
            // 
            this.menuFaceSelectAll.Name = "menuFaceSelectAll";
            this.menuFaceSelectAll.Size = new System.Drawing.Size(220, 22);
            this.menuFaceSelectAll.Text = "全选(&A)";
            this.menuFaceSelectAll.Click += new System.EventHandler(this.menuFaceSelectAll_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(217, 6);
            // 
            // menuFaceSave
            // 
            this.menuFaceSave.Name = "menuFaceSave";
            this.menuFaceSave.Size = new System.Drawing.Size(220, 22);
            this.menuFaceSave.Text = "导出选中表情为表情包(&S)...";
            this.menuFaceSave.Click += new System.EventHandler(this.menuFaceSave_Click);
            // 
            // menuFaceOutput
            // 
            this.menuFaceOutput.Name = "menuFaceOutput";
            this.menuFaceOutput.Size = new System.Drawing.Size(220, 22);
            this.menuFaceOutput.Text = "导出选中表情图片(&E)...";
            this.menuFaceOutput.Click += new System.EventHandler(this.menuFaceOutput_Click);
            // 
            // tabctrlQQFace
            // 
            this.tabctrlQQFace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabctrlQQFace.Location = new System.Drawing.Point(0, 25);
            this.tabctrlQQFace.Name = "tabctrlQQFace";
            this.tabctrlQQFace.Size = new System.Drawing.Size(584, 315);
            this.tabctrlQQFace.TabIndex = 1;
            this.tabctrlQQFace.SelectedIndexChanged += new System.EventHandler(this.tabctrlQQFace_SelectedIndexChanged);
            // 
            // statusMain
            // 
            this.statusMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.lblGroupCount,
                this.lblFaceCount,
                this.lblSelectedCount});
            this.statusMain.Location = new System.Drawing.Point(0, 340);
            this.statusMain.Name = "statusMain";
            this.statusMain.Size = new System.Drawing.Size(584, 22);
            this.statusMain.TabIndex = 2;
            // 
            // lblGroupCount
            // 
            this.lblGroupCount.Name = "lblGroupCount";
            this.lblGroupCount.Size = new System.Drawing.Size(80, 17);
            // 
            // lblFaceCount
            // 
            this.lblFaceCount.Name = "lblFaceCount";
            this.lblFaceCount.Size = new System.Drawing.Size(80, 17);
            // 
            // lblSelectedCount
            // 
            this.lblSelectedCount.Name = "lblSelectedCount";
            this.lblSelectedCount.Size = new System.Drawing.Size(80, 17);
            // 
            // ofdlgQQFaceFile
            // 
            this.ofdlgQQFaceFile.Filter = "表情文件(*.eip;*.eif;*.db)|*.eip;*.eif;*.db|所有文件(*.*)|*.*";
            this.ofdlgQQFaceFile.RestoreDirectory = true;
            this.ofdlgQQFaceFile.Title = "打开";
            // 
            // sfdlgQQFaceFile
            // 
            this.sfdlgQQFaceFile.DefaultExt = "eip";
            this.sfdlgQQFaceFile.Filter = "表情包(*.eip)|*.eip";
            this.sfdlgQQFaceFile.RestoreDirectory = true;
            this.sfdlgQQFaceFile.Title = "保存";
            // 
            // ofdlgQQFaceImage
            // 
            this.ofdlgQQFaceImage.Filter = "图片文件(*.jpg;*.jpeg;*.bmp;*.gif;*.png)|*.jpg;*.jpeg;*.bmp;*.gif;*.png|*.jpg;*.jpeg|*.jpg;*.jpeg|*.bmp|*.bmp|*.png|*.png";
            this.ofdlgQQFaceImage.Multiselect = true;
            this.ofdlgQQFaceImage.RestoreDirectory = true;
            this.ofdlgQQFaceImage.Title = "打开";
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 362);
            this.Controls.Add(this.tabctrlQQFace);
            this.Controls.Add(this.statusMain);
            this.Controls.Add(this.menuMain);
            this.MainMenuStrip = this.menuMain;
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "QQ表情管理";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmMain_FormClosed);
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.statusMain.ResumeLayout(false);
            this.statusMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuMain;
        private System.Windows.Forms.ToolStripMenuItem menuFile;
        private System.Windows.Forms.ToolStripMenuItem menuFileOpen;
        private System.Windows.Forms.ToolStripMenuItem menuFileSave;
        private System.Windows.Forms.ToolStripMenuItem menuFileOutput;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuFileExit;
        private System.Windows.Forms.ToolStripMenuItem menuGroup;
        private System.Windows.Forms.ToolStripMenuItem menuGroupAdd;
        private System.Windows.Forms.ToolStripMenuItem menuGroupRemove;
        private System.Windows.Forms.ToolStripMenuItem menuGroupRemoveMove;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem menuGroupMoveForward;
        private System.Windows.Forms.ToolStripMenuItem menuGroupMoveBack;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem menuGroupSave;
        private System.Windows.Forms.ToolStripMenuItem menuGroupOutput;
        private System.Windows.Forms.ToolStripMenuItem menuFace;
        private System.Windows.Forms.ToolStripMenuItem menuFaceAdd;
        private System.Windows.Forms.ToolStripMenuItem menuFaceAddRange;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem menuFaceMod;
        private System.Windows.Forms.ToolStripMenuItem menuFaceDel;
        private System.Windows.Forms.ToolStripMenuItem menuFaceMoveForward;
        private System.Windows.Forms.ToolStripMenuItem menuFaceMoveBack;
        private System.Windows.Forms.ToolStripMenuItem menuFaceSelectAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem menuFaceSave;
        private System.Windows.Forms.ToolStripMenuItem menuFaceOutput;
        private System.Windows.Forms.TabControl tabctrlQQFace;
        private System.Windows.Forms.StatusStrip statusMain;
        private System.Windows.Forms.ToolStripStatusLabel lblGroupCount;
        private System.Windows.Forms.ToolStripStatusLabel lblFaceCount;
        private System.Windows.Forms.ToolStripStatusLabel lblSelectedCount;
        private System.Windows.Forms.OpenFileDialog ofdlgQQFaceFile;
        private System.Windows.Forms.SaveFileDialog sfdlgQQFaceFile;
        private System.Windows.Forms.FolderBrowserDialog fbdlgOutput;
        private System.Windows.Forms.OpenFileDialog ofdlgQQFaceImage;
    }
}
