/*
 * Owner-drawn tab page that lists the faces of one QQFaceGroup and lets the user preview, select,
 * edit, reorder, delete or move them to another group. Assigning QQFaceGroup rebuilds the rows
 * from a background thread, and UpdateList marshals the work back to the list's UI thread. Each
 * editing action first changes the shared QQFaceFile model and only then patches the rows, so the
 * rows mirror the model without a full reload. Selection handlers keep first/last flags that the
 * context menu reads when it opens. A single hover preview box is reused for every row, and its
 * Name holds the key of the row it currently shows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Solnetro.IO.QQ;
using System.IO;
using System.Linq;
using System.Threading;

namespace Solnetro.Forms
{
    internal class QQFaceTabPage : TabPage
    {

        /// <summary>
        /// Set while the Ctrl key is held down in the list and cleared on release; a left click on
        /// the preview then adds to the selection instead of replacing it.
        /// </summary>
        private bool isCtrl = false;
        private Size picSize = new Size(48, 48);
        /// <summary>
        /// One shared buffer that SelectedQQFaces clears and refills on every read, so a list
        /// obtained earlier changes when the property is read again.
        /// </summary>
        private List<QQFace> _selectedQQFace = new List<QQFace>();
        private QQFaceGroup _qqFaceGroup = null;
        /// <summary>
        /// True when the last row is selected, refreshed on each selection change; it disables
        /// "move back" because the last face has no row after it.
        /// </summary>
        private bool _isSelectedLastQQFace = false;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// No images are ever added to this list; it is attached as LargeImageList with a 55x55
        /// size, while lvQQFace_DrawItem paints its own 48x48 thumbnail.
        /// </summary>
        private ImageList imageList1;
        private PictureBox pbQQFacePreview;
        private ContextMenuStrip ctxMenuQQFace;
        private ToolStripMenuItem ctxMenuQQFaceMod;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem ctxMenuQQFaceMoveForward;
        private ToolStripMenuItem ctxMenuQQFaceMoveBack;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem ctxMenuQQFaceDel;
        private ToolStripMenuItem ctxMenuQQFaceMove;
        private ListView lvQQFace;

        public bool IsSelectedLastQQFace
        {
            get { return _isSelectedLastQQFace; }
        }
        /// <summary>
        /// True when the first row is selected; it disables "move forward" in the menu and in
        /// MoveForwardQQFace.
        /// </summary>
        private bool _isSelectedFirstQQFace = false;

        public bool IsSelectedFirstQQFace
        {
            get { return _isSelectedFirstQQFace; }
        }

        /// <summary>
        /// Raised after every selection change, once the first/last flags have been updated, so
        /// handlers can read the fresh values.
        /// </summary>
        public event EventHandler SelectedQQFaceChanged;

        /// <summary>
        /// Relays the group-added event of the edit dialog opened by ModifyQQFace, with this page
        /// as the sender.
        /// </summary>
        public event EventHandler<QQFaceGroupAddedEventArgs> QQFaceGroupAdded;

        /// <summary>
        /// When set, it is asked to rebuild its face tabs after an edit or a move to another group,
        /// since those change what other tabs show.
        /// </summary>
        public FrmMain Owner { get; set; }

        public QQFaceGroup QQFaceGroup
        {
            get { return _qqFaceGroup; }
            set
            {
                _qqFaceGroup = value;
                if (value != null)
                {
                    // The rows are rebuilt on a background thread, but UpdateList immediately
                    // invokes itself on the list's UI thread, so this setter returns without
                    // waiting for the rebuild.
                    Thread t = new Thread(UpdateList);
                    t.IsBackground = true;
                    t.Start();
                }
            }
        }

        /// <summary>
        /// The model that holds every group; delete, move and reorder do nothing while it is null,
        /// and the "move to" menu is disabled.
        /// </summary>
        public QQFaceFile QQFaceFile { get; set; }

        /// <summary>
        /// Builds the result from the selected rows in their selection order, skipping any row that
        /// is not a QQFaceListViewItem.
        /// </summary>
        public List<QQFace> SelectedQQFaces
        {
            get
            {
                _selectedQQFace.Clear();
                foreach (ListViewItem lvi in lvQQFace.SelectedItems)
                {
                    QQFaceListViewItem item = lvi as QQFaceListViewItem;
                    if (item != null)
                    {
                        _selectedQQFace.Add(item.QQFace);
                    }
                }
                return _selectedQQFace;
            }
        }

        public int DisplayedQQFaceCount
        {
            get { return lvQQFace.Items.Count; }
        }

        public int SelectedQQFaceCount
        {
            get { return lvQQFace.SelectedItems.Count; }
        }

        public QQFaceTabPage()
            : this(string.Empty)
        {

        }

        /// <summary>
        /// DoubleBuffered is set before the controls are created to reduce flicker from the
        /// owner-drawn list.
        /// </summary>
        public QQFaceTabPage(string text)
            : base(text)
        {
            this.DoubleBuffered = true;
            this.InitializeComponent();

            lvQQFace.Focus();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imageList1 = new ImageList(this.components);
            this.pbQQFacePreview = new PictureBox();
            this.ctxMenuQQFace = new ContextMenuStrip(this.components);
            this.ctxMenuQQFaceMod = new ToolStripMenuItem();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.ctxMenuQQFaceMoveForward = new ToolStripMenuItem();
            this.ctxMenuQQFaceMoveBack = new ToolStripMenuItem();
            this.toolStripSeparator7 = new ToolStripSeparator();
            this.ctxMenuQQFaceDel = new ToolStripMenuItem();
            this.ctxMenuQQFaceMove = new ToolStripMenuItem();
            this.lvQQFace = new ListView();
            ((System.ComponentModel.ISupportInitialize)(this.pbQQFacePreview)).BeginInit();
            this.ctxMenuQQFace.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new Size(55, 55);
            this.imageList1.TransparentColor = Color.Transparent;
            // 
            // pbQQFacePreview
            // 
            this.pbQQFacePreview.BackColor = Color.White;
            this.pbQQFacePreview.BorderStyle = BorderStyle.FixedSingle;
            this.pbQQFacePreview.ContextMenuStrip = this.ctxMenuQQFace;
            this.pbQQFacePreview.InitialImage = null;
            this.pbQQFacePreview.Location = new Point(25, 47);
            this.pbQQFacePreview.Name = "pbQQFacePreview";
            this.pbQQFacePreview.Size = new Size(65, 65);
            this.pbQQFacePreview.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pbQQFacePreview.TabIndex = 1;
            this.pbQQFacePreview.TabStop = false;
            this.pbQQFacePreview.Visible = false;
            this.pbQQFacePreview.MouseLeave += new EventHandler(this.pbQQFacePreview_MouseLeave);
            this.pbQQFacePreview.MouseDown += new MouseEventHandler(this.pbQQFacePreview_MouseDown);
            // 
            // ctxMenuQQFace
            // 
            this.ctxMenuQQFace.Items.AddRange(new ToolStripItem[] {
                this.ctxMenuQQFaceMod,
                this.toolStripSeparator6,
                this.ctxMenuQQFaceMoveForward,
                this.ctxMenuQQFaceMoveBack,
                this.toolStripSeparator7,
                this.ctxMenuQQFaceDel,
                this.ctxMenuQQFaceMove});
            this.ctxMenuQQFace.Name = "ctxMenuQQFace";
            this.ctxMenuQQFace.RenderMode = ToolStripRenderMode.Professional;
            this.ctxMenuQQFace.Size = new Size(119, 126);
            this.ctxMenuQQFace.Opening += new System.ComponentModel.CancelEventHandler(this.ctxMenuQQFace_Opening);
            // 
            // ctxMenuQQFaceMod
            // 
            this.ctxMenuQQFaceMod.Name = "ctxMenuQQFaceMod";
            this.ctxMenuQQFaceMod.Size = new Size(118, 22);
            this.ctxMenuQQFaceMod.Text = "修改";
            this.ctxMenuQQFaceMod.Click += new EventHandler(this.ctxMenuQQFaceMod_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new Size(115, 6);
            // 
            // ctxMenuQQFaceMoveForward
            // 
            this.ctxMenuQQFaceMoveForward.Name = "ctxMenuQQFaceMoveForward";
            this.ctxMenuQQFaceMoveForward.Size = new Size(118, 22);
            this.ctxMenuQQFaceMoveForward.Text = "向前移动";
            this.ctxMenuQQFaceMoveForward.Click += new EventHandler(this.ctxMenuQQFaceMoveForward_Click);
            // 
            // ctxMenuQQFaceMoveBack
            // 
            this.ctxMenuQQFaceMoveBack.Name = "ctxMenuQQFaceMoveBack";
            this.ctxMenuQQFaceMoveBack.Size = new Size(118, 22);
            this.ctxMenuQQFaceMoveBack.Text = "向后移动";
            this.ctxMenuQQFaceMoveBack.Click += new EventHandler(this.ctxMenuQQFaceMoveBack_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new Size(115, 6);
            // 
            // ctxMenuQQFaceDel
            // 
            this.ctxMenuQQFaceDel.Name = "ctxMenuQQFaceDel";
            this.ctxMenuQQFaceDel.Size = new Size(118, 22);
            this.ctxMenuQQFaceDel.Text = "删除";
            this.ctxMenuQQFaceDel.Click += new EventHandler(this.ctxMenuQQFaceDel_Click);
            // 
            // ctxMenuQQFaceMove
            // 
            this.ctxMenuQQFaceMove.Name = "ctxMenuQQFaceMove";
            this.ctxMenuQQFaceMove.Size = new Size(118, 22);
            this.ctxMenuQQFaceMove.Text = "移动到";
            // 
            // lvQQFace
            // 
            this.lvQQFace.BorderStyle = BorderStyle.None;
            this.lvQQFace.Dock = DockStyle.Fill;
            this.lvQQFace.GridLines = true;
            this.lvQQFace.LargeImageList = this.imageList1;
            this.lvQQFace.Location = new Point(0, 0);
            this.lvQQFace.Margin = new Padding(0);
            this.lvQQFace.Name = "lvQQFace";
            this.lvQQFace.OwnerDraw = true;
            this.lvQQFace.Size = new Size(200, 100);
            this.lvQQFace.TabIndex = 0;
            this.lvQQFace.UseCompatibleStateImageBehavior = false;
            this.lvQQFace.MouseClick += new MouseEventHandler(this.lvQQFace_MouseClick);
            this.lvQQFace.DrawItem += new DrawListViewItemEventHandler(this.lvQQFace_DrawItem);
            this.lvQQFace.ItemMouseHover += new ListViewItemMouseHoverEventHandler(this.lvQQFace_ItemMouseHover);
            this.lvQQFace.SelectedIndexChanged += new EventHandler(this.lvQQFace_SelectedIndexChanged);
            this.lvQQFace.KeyUp += new KeyEventHandler(this.lvQQFace_KeyUp);
            this.lvQQFace.KeyDown += new KeyEventHandler(this.lvQQFace_KeyDown);
            // 
            // QQFaceTabPage
            // 
            this.BackColor = Color.White;
            this.Controls.Add(this.pbQQFacePreview);
            this.Controls.Add(this.lvQQFace);
            ((System.ComponentModel.ISupportInitialize)(this.pbQQFacePreview)).EndInit();
            this.ctxMenuQQFace.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// When called off the UI thread, Invoke runs this same method synchronously on the list's
        /// thread, and only that second pass touches the rows. A null group leaves the current rows
        /// in place. Each row's Name is the face's position at build time, for example "0", "1" and
        /// "2" for three faces; the preview box later uses that string as a key, and the names are
        /// not renumbered after deletes or moves.
        /// </summary>
        public void UpdateList()
        {
            if (this.lvQQFace.InvokeRequired)
            {
                UpdateListDelegate d = new UpdateListDelegate(UpdateList);
                this.lvQQFace.Invoke(d);
            }
            else
            {
                if (QQFaceGroup != null)
                {
                    this.lvQQFace.Items.Clear();
                    QQFaceListViewItem[] items = new QQFaceListViewItem[QQFaceGroup.QQFaceCollection.Count];
                    int i = 0;
                    foreach (QQFace qq in QQFaceGroup.QQFaceCollection)
                    {
                        QQFaceListViewItem item = new QQFaceListViewItem();
                        item.QQFace = qq;
                        item.Name = i.ToString();
                        item.Text = qq.ShortCutKey;
                        items[i++] = item;
                    }
                    // Adding all rows in one call avoids one redraw per row.
                    this.lvQQFace.Items.AddRange(items);
                }
            }
        }

        public void Focus()
        {
            this.lvQQFace.Focus();
        }

        #region event handler

        private void pbQQFacePreview_MouseLeave(object sender, EventArgs e)
        {
            // The preview is only a hover overlay, so it hides as soon as the pointer leaves it.
            this.pbQQFacePreview.Visible = false;
        }

        /// <summary>
        /// The preview box covers the hovered row, so clicks on it are turned into selection of
        /// that row, found by the key stored in the preview's Name.
        /// </summary>
        private void pbQQFacePreview_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Without Ctrl held, a left click replaces the selection; with Ctrl, the row is
                // added to it.
                if (!isCtrl)
                {
                    foreach (ListViewItem item in this.lvQQFace.SelectedItems)
                    {
                        item.Selected = false;
                    }
                }
                this.lvQQFace.Items[pbQQFacePreview.Name].Selected = true;
                this.lvQQFace.Items[pbQQFacePreview.Name].Focused = true;

            }
            else if (e.Button == MouseButtons.Right)
            {
                // A right click adds the row to the selection without clearing it, so the context
                // menu acts on the row under the pointer plus anything already selected.
                this.lvQQFace.Items[pbQQFacePreview.Name].Selected = true;
                this.lvQQFace.Items[pbQQFacePreview.Name].Focused = true;
            }
        }

        private void lvQQFace_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A selects every row.
            if (e.Control)
            {
                if (e.KeyCode == Keys.A)
                {
                    foreach (ListViewItem item in this.lvQQFace.Items)
                    {
                        item.Selected = true;
                    }
                }
            }

            if (e.KeyCode == Keys.ControlKey)
            {
                isCtrl = true;
            }
        }

        private void lvQQFace_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey)
            {
                isCtrl = false;
            }
        }

        private void lvQQFace_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no rows, both flags keep their previous values.
            if (this.lvQQFace.Items.Count > 0)
            {
                this._isSelectedFirstQQFace = this.lvQQFace.Items[0].Selected;
                this._isSelectedLastQQFace = this.lvQQFace.Items[this.lvQQFace.Items.Count - 1].Selected;
            }
            if (this.SelectedQQFaceChanged != null)
            {
                this.SelectedQQFaceChanged(this, new EventArgs());
            }
        }

        private void lvQQFace_ItemMouseHover(object sender, ListViewItemMouseHoverEventArgs e)
        {
            // Places the larger 65x65 preview over the top of the hovered row, centred
            // horizontally: for an 80-pixel-wide row, (80 - 65) / 2 = 7 with integer division, so
            // the box starts 7 pixels right of the row's left edge. The row's key is stored in the
            // preview's Name so clicks on the preview can find the row again.
            QQFaceListViewItem item = e.Item as QQFaceListViewItem;
            if (item != null)
            {

                this.pbQQFacePreview.Name = item.Name;
                this.pbQQFacePreview.ImageLocation = Path.GetFullPath(item.QQFace.OrgFile);
                Point pt = e.Item.Bounds.Location;
                pt.Offset((e.Item.Bounds.Width - this.pbQQFacePreview.Width) / 2, 0);
                pbQQFacePreview.Location = pt;
                this.pbQQFacePreview.Visible = true;
            }
        }

        private void lvQQFace_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // The frame is drawn one pixel outside the thumbnail on every side.
            int overflow = 1;

            // Any redraw of a row hides the hover preview.
            this.pbQQFacePreview.Visible = false;
            Point pt = new Point();
            // Centres the 48x48 thumbnail in the row bounds; for bounds at x=0 that are 80 wide, X
            // = 0 + (80 - 48) / 2 = 16, and the frame starts at 15 and is 50 pixels wide.
            pt.X = e.Bounds.Location.X + (e.Bounds.Width - picSize.Width) / 2;
            pt.Y = e.Bounds.Location.Y + (e.Bounds.Height - picSize.Height) / 2;
            Point outerPoint = new Point(pt.X - overflow, pt.Y - overflow);
            Size outerSize = new Size(picSize.Width + overflow * 2, picSize.Height + overflow * 2);
            // Selected rows get a blue frame and all others a red one.
            if ((e.State & ListViewItemStates.Selected) != 0)
            {
                e.Graphics.DrawRectangle(Pens.Blue, new Rectangle(outerPoint, outerSize));
            }
            else
            {
                e.Graphics.DrawRectangle(Pens.Red, new Rectangle(outerPoint, outerSize));
            }
            QQFaceListViewItem item = e.Item as QQFaceListViewItem;

            if (item != null)
            {

                e.DrawText(TextFormatFlags.HorizontalCenter | TextFormatFlags.Bottom | TextFormatFlags.NoPadding);
                // The image file is read again on every draw and disposed in the finally block, so
                // no file handle or bitmap outlives the paint call.
                Image img = Image.FromFile(item.QQFace.OrgFile);
                try
                {
                    e.Graphics.DrawImage(img, pt.X, pt.Y, picSize.Width, picSize.Height);
                }
                finally
                {
                    if (img != null)
                    {
                        img.Dispose();
                    }
                }
            }
        }

        private void lvQQFace_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The menu is shown explicitly at the click point inside the list.
                this.ctxMenuQQFace.Show(this.lvQQFace, e.Location);
            }
        }

        private void ctxMenuQQFace_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Menu items are enabled from the current selection each time the menu opens: moves
            // toward an edge are blocked when that edge's face is selected, editing needs exactly
            // one selected face, and moving to a group needs at least two groups.
            this.ctxMenuQQFaceMoveForward.Enabled = !this.IsSelectedFirstQQFace;

            this.ctxMenuQQFaceMoveBack.Enabled = !this.IsSelectedLastQQFace;

            this.ctxMenuQQFaceMod.Enabled = this.SelectedQQFaceCount == 1;

            this.ctxMenuQQFaceMove.Enabled = this.QQFaceFile != null && this.QQFaceFile.GroupCollection.Count > 1;
            if (this.QQFaceFile == null)
            {
                return;
            }
            // Adds one "move to" entry per group, keyed by group name and skipping the page's own
            // group; entries are only added, never removed, and a name already present is not
            // added again.
            foreach (QQFaceGroup group in this.QQFaceFile.GroupCollection)
            {
                if (!ctxMenuQQFaceMove.DropDownItems.ContainsKey(group.Name)
                      && !group.Equals(this.QQFaceGroup))
                {
                    ToolStripItem item = ctxMenuQQFaceMove.DropDownItems.Add(group.Name);
                    item.Name = group.Name;
                    item.Tag = group;
                    item.Click += groupItem_Click;
                }
            }

        }

        /// <summary>
        /// The target group travels in the menu entry's Tag; entries without a QQFaceGroup tag do
        /// nothing.
        /// </summary>
        private void groupItem_Click(object sender, EventArgs e)
        {
            if (sender == null)
            {
                return;
            }
            ToolStripItem item = sender as ToolStripItem;
            if (item == null)
            {
                return;
            }
            QQFaceGroup group = item.Tag as QQFaceGroup;
            if (group != null)
            {
                MoveQQFace(group);
            }
        }
        #endregion

        private void ctxMenuQQFaceDel_Click(object sender, EventArgs e)
        {
            DeleteQQFace();
        }

        private void ctxMenuQQFaceMoveBack_Click(object sender, EventArgs e)
        {
            MoveBackQQFace();
        }

        private void ctxMenuQQFaceMoveForward_Click(object sender, EventArgs e)
        {
            MoveForwardQQFace();
        }

        private void ctxMenuQQFaceMod_Click(object sender, EventArgs e)
        {
            ModifyQQFace();
        }

        /// <summary>
        /// The model is updated first, with the current group and selection, and then the matching
        /// rows are removed. The preview is hidden because it may still point at a removed row.
        /// </summary>
        public void DeleteQQFace()
        {
            if (this.lvQQFace.SelectedItems.Count > 0
                && this.QQFaceFile != null)
            {

                this.QQFaceFile.RemoveFace(this.QQFaceGroup, this.SelectedQQFaces);

                foreach (ListViewItem item in this.lvQQFace.SelectedItems)
                {
                    this.lvQQFace.Items.Remove(item);
                }
                this.lvQQFace.SelectedItems.Clear();
                this.pbQQFacePreview.Visible = false;

            }
        }

        /// <summary>
        /// Opens the edit dialog for the single selected face. On OK, if the edited face still
        /// belongs to this page's group, the row is refreshed in place; otherwise the row is
        /// removed and the face is dropped from this group's collection. The owner rebuilds its
        /// tabs whether or not the dialog was confirmed.
        /// </summary>
        public void ModifyQQFace()
        {
            if (this.lvQQFace.SelectedItems.Count == 1)
            {
                using (FrmFace frm = new FrmFace(SelectedQQFaces[0], this.QQFaceFile))
                {
                    frm.QQFaceGroupAdded += frm_QQFaceGroupAdded;
                    DialogResult result = frm.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        QQFaceListViewItem item = this.lvQQFace.SelectedItems[0] as QQFaceListViewItem;
                        if (item != null)
                        {
                            if (frm.QQFace.Group.Equals(QQFaceGroup))
                            {
                                item.QQFace = frm.QQFace;
                                item.Text = frm.QQFace.ShortCutKey;
                            }
                            else
                            {
                                lvQQFace.Items.Remove(item);
                                QQFaceGroup.QQFaceCollection.Remove(item.QQFace);
                            }
                        }
                    }
                    if (this.Owner != null)
                    {
                        this.Owner.UpdateTabctrlQQFace();
                    }
                }
            }
        }

        private void frm_QQFaceGroupAdded(object sender, QQFaceGroupAddedEventArgs e)
        {
            if (this.QQFaceGroupAdded != null)
            {
                this.QQFaceGroupAdded(this, e);
            }
        }

        /// <summary>
        /// The model moves the faces first and the rows are removed afterwards; the owner then
        /// rebuilds its tabs so the target group's page shows them.
        /// </summary>
        public void MoveQQFace(QQFaceGroup group)
        {
            if (group == null) { return; }
            if (this.lvQQFace.SelectedItems.Count > 0
               && this.QQFaceFile != null)
            {

                this.QQFaceFile.MoveFaceToGroup(this.SelectedQQFaces, group);
                foreach (ListViewItem item in this.lvQQFace.SelectedItems)
                {
                    this.lvQQFace.Items.Remove(item);
                }
                if (this.Owner != null)
                {
                    this.Owner.UpdateTabctrlQQFace();
                }

            }
        }

        public void MoveBackQQFace()
        {
            if (this.lvQQFace.SelectedItems.Count > 0
                && !this.IsSelectedLastQQFace
                && this.QQFaceFile != null)
            {


                // The model moves first, then the rows swap their faces with the next row, last row
                // first, so each row keeps its position and the selection moves along with the face.
                this.QQFaceFile.MoveFaceBack(this.SelectedQQFaces);
                // Reverse buffers the selected rows before any swap. Example with five rows and
                // rows 2 and 3 selected: row 3 swaps with row 4, then row 2 swaps with row 3,
                // leaving rows 2, 3 and 4 holding the old faces of rows 4, 2 and 3, with rows 3
                // and 4 selected.
                foreach (ListViewItem item in this.lvQQFace.SelectedItems.Cast<ListViewItem>().Reverse())
                {
                    QQFaceListViewItem face = item as QQFaceListViewItem;
                    QQFaceListViewItem nextFace = this.lvQQFace.Items[face.Index + 1] as QQFaceListViewItem;
                    if (face != null && nextFace != null)
                    {
                        QQFace tmpFace = face.QQFace;
                        face.QQFace = nextFace.QQFace;
                        face.Selected = false;
                        nextFace.QQFace = tmpFace;
                        nextFace.Selected = true;
                    }
                }

            }
        }

        /// <summary>
        /// The model moves the faces first; then each selected row swaps its face with the row
        /// above, and the selection moves up with the face. For one selected row 3, the faces of
        /// rows 2 and 3 swap and row 2 becomes selected.
        /// </summary>
        public void MoveForwardQQFace()
        {
            if (this.lvQQFace.SelectedItems.Count > 0
                && !this.IsSelectedFirstQQFace
                && this.QQFaceFile != null)
            {

                this.QQFaceFile.MoveFaceForward(this.SelectedQQFaces);
                foreach (ListViewItem item in this.lvQQFace.SelectedItems)
                {
                    QQFaceListViewItem face = item as QQFaceListViewItem;
                    QQFaceListViewItem previousFace = this.lvQQFace.Items[face.Index - 1] as QQFaceListViewItem;
                    if (face != null && previousFace != null)
                    {
                        QQFace tmpFace = face.QQFace;
                        face.QQFace = previousFace.QQFace;
                        face.Selected = false;
                        previousFace.QQFace = tmpFace;
                        previousFace.Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Same effect as Ctrl+A, for callers outside the list.
        /// </summary>
        public void SelectAllQQFace()
        {
            foreach (ListViewItem item in this.lvQQFace.Items)
            {
                item.Selected = true;
            }
        }

        /// <summary>
        /// Lets UpdateList invoke itself on the list's UI thread.
        /// </summary>
        private delegate void UpdateListDelegate();
    }
}
