using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Solnetro.Forms;
using Solnetro.IO.QQ;
using Xunit;

namespace Solnetro.Tests
{
    /// <summary>
    /// Drives the forms through their controls and menus, pumping messages after each step so tabs
    /// and focus settle before asserting.
    /// </summary>
    public class FormTests
    {
        private static TabControl Tabs(FrmMain frm)
        {
            // Searches nested controls too; throws if no control has that name.
            return (TabControl)frm.Controls.Find("tabctrlQQFace", true)[0];
        }

        private static ToolStripItem MenuItem(FrmMain frm, string name)
        {
            // Looks only one level below the top menus and returns null when no item matches.
            foreach (ToolStripMenuItem menu in frm.MainMenuStrip.Items)
            {
                if (menu.DropDownItems.ContainsKey(name)) { return menu.DropDownItems[name]; }
            }
            return null;
        }

        private static void Click(FrmMain frm, string menuItem)
        {
            ToolStripItem item = MenuItem(frm, menuItem);
            // Checked first so a disabled item fails with its own name as the message.
            Assert.True(item.Enabled, menuItem);
            item.PerformClick();
            // Lets queued messages run so the result of the click is shown before asserting.
            Application.DoEvents();
        }

        private static string[] TabTexts(FrmMain frm)
        {
            return Tabs(frm).TabPages.Cast<TabPage>().Select(page => page.Text).ToArray();
        }

        /// <summary>
        /// Removes the selected group as the group menu does, after a click on its page.
        /// </summary>
        private static void RemoveSelectedGroup(FrmMain frm, QQFaceFile file)
        {
            QQFaceTabPage page = (QQFaceTabPage)Tabs(frm).SelectedTab;
            page.Focus();
            file.RemoveGroup(page.QQFaceGroup);
            frm.UpdateTabctrlQQFace();
            Application.DoEvents();
        }

        private static void AssertShown(FrmMain frm, string tabText)
        {
            Assert.Equal(tabText, Tabs(frm).SelectedTab.Text);
            // Exactly one page may be visible, and it must be the selected one.
            Assert.Equal(new[] { tabText }, Tabs(frm).TabPages.Cast<TabPage>().Where(page => page.Visible).Select(page => page.Text));
        }

        [Fact]
        public void TabsFollowTheGroupsAsTheyAreAddedMovedAndRemoved()
        {
            using (FrmMain frm = new FrmMain())
            {
                frm.Show();
                // With no group yet, removal is not offered.
                Assert.False(MenuItem(frm, "menuGroupRemove").Enabled);
                frm.AddGroup("a");
                frm.AddGroup("b");
                frm.AddGroup("c");
                Assert.Equal(new[] { "a", "b", "c" }, TabTexts(frm));
                Assert.Equal("c", Tabs(frm).SelectedTab.Text);
                // The newest group is last, so it has nowhere further back to go.
                Assert.False(MenuItem(frm, "menuGroupMoveBack").Enabled);

                // A click on the last tab gives its page the focus.
                ((QQFaceTabPage)Tabs(frm).SelectedTab).Focus();
                // Forward moves c one place toward the front: a, b, c becomes a, c, b.
                Click(frm, "menuGroupMoveForward");
                Assert.Equal(new[] { "a", "c", "b" }, TabTexts(frm));
                AssertShown(frm, "c");

                QQFaceFile file = ((QQFaceTabPage)Tabs(frm).SelectedTab).QQFaceFile;
                // Removing c at index 1 leaves b at that index, and b is shown.
                RemoveSelectedGroup(frm, file);
                Assert.Equal(new[] { "a", "b" }, TabTexts(frm));
                AssertShown(frm, "b");

                // Removing b, the last page, falls back to a.
                RemoveSelectedGroup(frm, file);
                Assert.Equal(new[] { "a" }, TabTexts(frm));
                AssertShown(frm, "a");
                frm.Close();
            }
        }

        [Fact]
        public void FaceCommandsActOnTheCurrentPage()
        {
            using (FrmMain frm = new FrmMain())
            {
                frm.Show();
                frm.AddGroup("a");
                frm.AddGroup("b");
                // The last added group, b, is selected.
                QQFaceTabPage pageB = (QQFaceTabPage)Tabs(frm).SelectedTab;
                QQFaceFile file = pageB.QQFaceFile;
                // Images go in through the file; pages only list them after UpdateTabctrlQQFace.
                file.AddImage(TestImages.Create("x", "y"), file.GroupCollection["a"]);
                file.AddImage(TestImages.Create("z"), file.GroupCollection["b"]);
                frm.UpdateTabctrlQQFace();
                Application.DoEvents();
                Assert.Equal(1, pageB.DisplayedQQFaceCount);

                Click(frm, "menuFaceSelectAll");
                Assert.Equal(1, pageB.SelectedQQFaceCount);
                // Deletion must touch only page b; group a keeps both faces, on its page and in
                // the file.
                Click(frm, "menuFaceDel");

                Assert.Equal(0, pageB.DisplayedQQFaceCount);
                Assert.Empty(file.GroupCollection["b"].QQFaceCollection);
                Assert.Equal(2, file.GroupCollection["a"].QQFaceCount);
                Assert.Equal(2, ((QQFaceTabPage)Tabs(frm).TabPages[0]).DisplayedQQFaceCount);
                frm.Close();
            }
        }

        [Fact]
        public void NeighbouringFacesMoveBackTogetherOnThePageAndInTheFile()
        {
            using (FrmMain frm = new FrmMain())
            {
                frm.Show();
                frm.AddGroup("cats");
                QQFaceTabPage page = (QQFaceTabPage)Tabs(frm).SelectedTab;
                page.QQFaceFile.AddImage(TestImages.Create("cat", "kit", "blue", "mag"), page.QQFaceGroup);
                frm.UpdateTabctrlQQFace();
                Application.DoEvents();
                ListView list = (ListView)page.Controls["lvQQFace"];
                // Selects the first two faces as one block.
                list.Items[0].Selected = true;
                list.Items[1].Selected = true;

                // The block moves back past blue as one: cat, kit, blue, mag becomes blue, cat,
                // kit, mag.
                Click(frm, "menuFaceMoveBack");

                string[] shown = list.Items.Cast<QQFaceListViewItem>().Select(item => item.QQFace.Name).ToArray();
                Assert.Equal(new[] { "blue", "cat", "kit", "mag" }, shown);
                Assert.Equal(shown, page.QQFaceGroup.QQFaceCollection.Select(face => face.Name));
                // The selection follows the moved faces.
                Assert.Equal(new[] { "cat", "kit" }, page.SelectedQQFaces.Select(face => face.Name));
                frm.Close();
            }
        }

        [Fact]
        public void EachPageListsTheFacesOfAnOpenedPackageOnce()
        {
            QQFaceFile saved = new QQFaceFile();
            // Groups b and c come from the package; a is added on screen beforehand.
            saved.AddImage(TestImages.Create("x", "y"), new QQFaceGroup("b"));
            saved.AddImage(TestImages.Create("z"), new QQFaceGroup("c"));
            string package = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".eip");
            saved.Compress(package);

            using (FrmMain frm = new FrmMain())
            {
                frm.Show();
                frm.AddGroup("a");
                QQFaceFile file = ((QQFaceTabPage)Tabs(frm).SelectedTab).QQFaceFile;
                // What 文件 › 打开 does once the package is chosen.
                Assert.True(file.Decompress(package));
                frm.UpdateTabctrlQQFace();
                Thread.Sleep(200);
                Application.DoEvents();

                Assert.Equal(new[] { "a", "b", "c" }, TabTexts(frm));
                foreach (QQFaceTabPage page in Tabs(frm).TabPages)
                {
                    // Each page must show exactly its group's faces, none listed twice.
                    Assert.Equal(page.QQFaceGroup.QQFaceCount, page.DisplayedQQFaceCount);
                }
                frm.Close();
            }
        }

        [Fact]
        public void RepaintingAPageLeavesTheFocusWhereItIs()
        {
            using (FrmMain frm = new FrmMain())
            {
                frm.Show();
                frm.AddGroup("cats");
                QQFaceTabPage page = (QQFaceTabPage)Tabs(frm).SelectedTab;
                page.QQFaceFile.AddImage(TestImages.Create("cat"), page.QQFaceGroup);
                frm.UpdateTabctrlQQFace();
                Application.DoEvents();

                // The tab control holds the focus; refreshing the list must not take it away.
                Tabs(frm).Focus();
                page.Controls["lvQQFace"].Refresh();
                Application.DoEvents();

                Assert.True(Tabs(frm).Focused);
                frm.Close();
            }
        }

        [Fact]
        public void ABrowsedImageIsAddedWithTheShortcutFilledInFromItsName()
        {
            QQFaceFile file = new QQFaceFile();
            QQFaceGroup group = file.GroupCollection.Add("funny");
            using (FrmFace frm = new FrmFace(group, file))
            {
                frm.Show();
                // The dialog field is private, so reflection presets the file it returns.
                OpenFileDialog dialog = (OpenFileDialog)typeof(FrmFace).GetField("ofdlgQQFaceImage", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(frm);
                dialog.FileName = TestImages.Create("laughing")[0];
                // Chooses the image in the file dialog that 浏览 opens.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    Form shown = Application.OpenForms.Cast<Form>().FirstOrDefault(form => !(form is FrmFace));
                    if (shown != null)
                    {
                        timer.Stop();
                        shown.Controls.OfType<Button>().First(button => button.Text == "Open").PerformClick();
                    }
                };
                timer.Start();
                // Fetched now so its colour can be checked once the shortcut has been filled in.
                Control shortcut = frm.Controls["tboxShortCutKey"];
                ((Button)frm.Controls["btnBrowse"]).PerformClick();
                ((Button)frm.Controls["btnOK"]).PerformClick();

                QQFace face = Assert.Single(group.QQFaceCollection);
                Assert.Equal("laughing", face.Name);
                // The shortcut is the name cut to six characters: laughing gives laughi.
                Assert.Equal("laughi", face.ShortCutKey);
                Assert.Equal(SystemColors.ControlText, shortcut.ForeColor);
            }
            // Removes the copies AddImage made under the temp folder.
            file.ClearTemp();
        }

        [Fact]
        public void InputClosesWithOkOnlyForTextThatIsNotBlank()
        {
            using (FrmInput frm = new FrmInput("添加新的分组", "分组名："))
            {
                frm.Show();
                TextBox box = (TextBox)frm.Controls.Find("tboxValue", true)[0];
                Button ok = (Button)frm.Controls.Find("btnOK", true)[0];
                // Whitespace alone counts as blank, so the dialog stays open.
                box.Text = "   ";
                ok.PerformClick();
                Assert.Equal(DialogResult.None, frm.DialogResult);

                box.Text = " funny ";
                ok.PerformClick();
                Assert.Equal(DialogResult.OK, frm.DialogResult);
                // The value comes back trimmed.
                Assert.Equal("funny", frm.Value);
            }
        }
    }
}
