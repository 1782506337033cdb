using System.Linq;
using System.Windows.Forms;
using Solnetro.Forms;
using Solnetro.IO.QQ;
using Xunit;

namespace Solnetro.Tests
{
    public class FormTests
    {
        private static TabControl Tabs(FrmMain frm)
        {
            return (TabControl)frm.Controls.Find("tabctrlQQFace", true)[0];
        }

        private static ToolStripItem MenuItem(FrmMain frm, string name)
        {
            foreach (ToolStripMenuItem menu in frm.MainMenuStrip.Items)
            {
                if (menu.DropDownItems.ContainsKey(name)) { return menu.DropDownItems[name]; }
            }
            return null;
        }

        private static void Click(FrmMain frm, string menuItem)
        {
            ToolStripItem item = MenuItem(frm, menuItem);
            Assert.True(item.Enabled, menuItem);
            item.PerformClick();
            Application.DoEvents();
        }

        private static string[] TabTexts(FrmMain frm)
        {
            return Tabs(frm).TabPages.Cast<TabPage>().Select(page => page.Text).ToArray();
        }

        [Fact]
        public void TabsFollowTheGroupsAsTheyAreAddedMovedAndRemoved()
        {
            using (FrmMain frm = new FrmMain())
            {
                frm.Show();
                Assert.False(MenuItem(frm, "menuGroupRemove").Enabled);
                frm.AddGroup("a");
                frm.AddGroup("b");
                frm.AddGroup("c");
                Assert.Equal(new[] { "a", "b", "c" }, TabTexts(frm));
                Assert.Equal("c", Tabs(frm).SelectedTab.Text);
                Assert.False(MenuItem(frm, "menuGroupMoveBack").Enabled);

                Click(frm, "menuGroupMoveForward");
                Assert.Equal(new[] { "a", "c", "b" }, TabTexts(frm));
                Assert.Equal("c", Tabs(frm).SelectedTab.Text);

                QQFaceTabPage page = (QQFaceTabPage)Tabs(frm).SelectedTab;
                page.QQFaceFile.RemoveGroup(page.QQFaceFile.GroupCollection["a"]);
                frm.UpdateTabctrlQQFace();
                Assert.Equal(new[] { "c", "b" }, TabTexts(frm));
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
                QQFaceTabPage pageB = (QQFaceTabPage)Tabs(frm).SelectedTab;
                QQFaceFile file = pageB.QQFaceFile;
                file.AddImage(TestImages.Create("x", "y"), file.GroupCollection["a"]);
                file.AddImage(TestImages.Create("z"), file.GroupCollection["b"]);
                frm.UpdateTabctrlQQFace();
                Application.DoEvents();
                Assert.Equal(1, pageB.DisplayedQQFaceCount);

                Click(frm, "menuFaceSelectAll");
                Assert.Equal(1, pageB.SelectedQQFaceCount);
                Click(frm, "menuFaceDel");

                Assert.Equal(0, pageB.DisplayedQQFaceCount);
                Assert.Empty(file.GroupCollection["b"].QQFaceCollection);
                Assert.Equal(2, file.GroupCollection["a"].QQFaceCount);
                Assert.Equal(2, ((QQFaceTabPage)Tabs(frm).TabPages[0]).DisplayedQQFaceCount);
                frm.Close();
            }
        }

        [Fact]
        public void InputClosesWithOkOnlyForTextThatIsNotBlank()
        {
            using (FrmInput frm = new FrmInput("添加新的分组", "分组名："))
            {
                frm.Show();
                TextBox box = (TextBox)frm.Controls.Find("tboxValue", true)[0];
                Button ok = (Button)frm.Controls.Find("btnOK", true)[0];
                box.Text = "   ";
                ok.PerformClick();
                Assert.Equal(DialogResult.None, frm.DialogResult);

                box.Text = " funny ";
                ok.PerformClick();
                Assert.Equal(DialogResult.OK, frm.DialogResult);
                Assert.Equal("funny", frm.Value);
            }
        }
    }
}
