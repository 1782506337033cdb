namespace Solnetro.Forms
{
    partial class FrmFace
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
            this.picBoxReview = new System.Windows.Forms.PictureBox();
            this.tboxImagePath = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblImagePath = new System.Windows.Forms.Label();
            this.lblGroup = new System.Windows.Forms.Label();
            this.cboxGroup = new System.Windows.Forms.ComboBox();
            this.lblShortCutKey = new System.Windows.Forms.Label();
            this.tboxShortCutKey = new System.Windows.Forms.TextBox();
            this.tboxFaceName = new System.Windows.Forms.TextBox();
            this.lblFaceName = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.ofdlgQQFaceImage = new System.Windows.Forms.OpenFileDialog();
            this.linkGrpAdd = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxReview)).BeginInit();
            this.SuspendLayout();
            // 
            // picBoxReview
            // 
            this.picBoxReview.BackColor = System.Drawing.Color.White;
            this.picBoxReview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picBoxReview.InitialImage = null;
            this.picBoxReview.Location = new System.Drawing.Point(9, 12);
            this.picBoxReview.Name = "picBoxReview";
            this.picBoxReview.Size = new System.Drawing.Size(100, 100);
            this.picBoxReview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picBoxReview.TabIndex = 0;
            this.picBoxReview.TabStop = false;
            // 
            // tboxImagePath
            // 
            this.tboxImagePath.Location = new System.Drawing.Point(118, 31);
            this.tboxImagePath.Name = "tboxImagePath";
            this.tboxImagePath.ReadOnly = true;
            this.tboxImagePath.Size = new System.Drawing.Size(186, 21);
            this.tboxImagePath.TabIndex = 1;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(310, 30);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "浏览";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblImagePath
            // 
            this.lblImagePath.AutoSize = true;
            this.lblImagePath.Location = new System.Drawing.Point(118, 12);
            this.lblImagePath.Name = "lblImagePath";
            this.lblImagePath.Size = new System.Drawing.Size(65, 12);
            this.lblImagePath.TabIndex = 3;
            this.lblImagePath.Text = "指定图片：";
            // 
            // lblGroup
            // 
            this.lblGroup.AutoSize = true;
            this.lblGroup.Location = new System.Drawing.Point(118, 64);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.Size = new System.Drawing.Size(41, 12);
            this.lblGroup.TabIndex = 4;
            this.lblGroup.Text = "分组：";
            // 
            // cboxGroup
            // 
            this.cboxGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboxGroup.FormattingEnabled = true;
            this.cboxGroup.Location = new System.Drawing.Point(118, 84);
            this.cboxGroup.Name = "cboxGroup";
            this.cboxGroup.Size = new System.Drawing.Size(186, 20);
            this.cboxGroup.TabIndex = 5;
            // 
            // lblShortCutKey
            // 
            this.lblShortCutKey.AutoSize = true;
            this.lblShortCutKey.Location = new System.Drawing.Point(118, 118);
            this.lblShortCutKey.Name = "lblShortCutKey";
            this.lblShortCutKey.Size = new System.Drawing.Size(125, 12);
            this.lblShortCutKey.TabIndex = 6;
            this.lblShortCutKey.Text = "键盘快捷方式(可选)：";
            // 
            // tboxShortCutKey
            // 
            this.tboxShortCutKey.Location = new System.Drawing.Point(118, 134);
            this.tboxShortCutKey.MaxLength = 6;
            this.tboxShortCutKey.Name = "tboxShortCutKey";
            this.tboxShortCutKey.Size = new System.Drawing.Size(267, 21);
            this.tboxShortCutKey.TabIndex = 7;
            this.tboxShortCutKey.Tag = "false";
            this.tboxShortCutKey.Leave += new System.EventHandler(this.tboxShortCutKey_Leave);
            this.tboxShortCutKey.Enter += new System.EventHandler(this.tboxShortCutKey_Enter);
            // 
            // tboxFaceName
            // 
            this.tboxFaceName.Location = new System.Drawing.Point(118, 178);
            this.tboxFaceName.Name = "tboxFaceName";
            this.tboxFaceName.Size = new System.Drawing.Size(267, 21);
            this.tboxFaceName.TabIndex = 9;
            // 
            // lblFaceName
            // 
            this.lblFaceName.AutoSize = true;
            this.lblFaceName.Location = new System.Drawing.Point(118, 162);
            this.lblFaceName.Name = "lblFaceName";
            this.lblFaceName.Size = new System.Drawing.Size(101, 12);
            this.lblFaceName.TabIndex = 8;
            this.lblFaceName.Text = "表情名称(可选)：";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(229, 209);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(310, 209);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ofdlgQQFaceImage
            // 
            this.ofdlgQQFaceImage.Filter = "图片文件(*.jpg;*.jpeg;*.bmp;*.gif;*.png)|*.jpg;*.jpeg;*.bmp;*.gif;*.png|*.jpg;*.jpeg|*.jpg;*.jpeg|*.bmp|*.bmp|*.png|*.png";
            this.ofdlgQQFaceImage.RestoreDirectory = true;
            this.ofdlgQQFaceImage.Title = "打开";
            // 
            // linkGrpAdd
            // 
            this.linkGrpAdd.AutoSize = true;
            this.linkGrpAdd.Location = new System.Drawing.Point(310, 87);
            this.linkGrpAdd.Name = "linkGrpAdd";
            this.linkGrpAdd.Size = new System.Drawing.Size(77, 12);
            this.linkGrpAdd.TabIndex = 12;
            this.linkGrpAdd.TabStop = true;
            this.linkGrpAdd.Text = "添加新的分组";
            this.linkGrpAdd.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkGrpAdd_LinkClicked);
            // 
            // FrmFace
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(397, 238);
            this.Controls.Add(this.linkGrpAdd);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tboxFaceName);
            this.Controls.Add(this.lblFaceName);
            this.Controls.Add(this.tboxShortCutKey);
            this.Controls.Add(this.lblShortCutKey);
            this.Controls.Add(this.cboxGroup);
            this.Controls.Add(this.lblGroup);
            this.Controls.Add(this.lblImagePath);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.tboxImagePath);
            this.Controls.Add(this.picBoxReview);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmFace";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "添加自定义表情";
            this.Load += new System.EventHandler(this.FrmFace_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxReview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox picBoxReview;
        private System.Windows.Forms.TextBox tboxImagePath;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label lblImagePath;
        private System.Windows.Forms.Label lblGroup;
        private System.Windows.Forms.ComboBox cboxGroup;
        private System.Windows.Forms.Label lblShortCutKey;
        private System.Windows.Forms.TextBox tboxShortCutKey;
        private System.Windows.Forms.TextBox tboxFaceName;
        private System.Windows.Forms.Label lblFaceName;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.OpenFileDialog ofdlgQQFaceImage;
        private System.Windows.Forms.LinkLabel linkGrpAdd;
    }
}
