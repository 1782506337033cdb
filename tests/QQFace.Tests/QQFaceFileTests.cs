using System.Drawing;
using System.IO;
using System.Linq;
using Solnetro.IO.QQ;
using Xunit;

namespace Solnetro.Tests
{
    public class QQFaceFileTests
    {
        /// <summary>
        /// Returns the group the file holds under that name, which is where the faces end up.
        /// </summary>
        private static QQFaceGroup AddFaces(QQFaceFile file, string groupName, params string[] names)
        {
            QQFaceGroup group = new QQFaceGroup(groupName);
            file.AddImage(TestImages.Create(names), group);
            return file.GroupCollection[groupName];
        }

        private static string[] Names(QQFaceGroup group)
        {
            return group.QQFaceCollection.Select(face => face.Name).ToArray();
        }

        [Fact]
        public void AddImageCopiesTheImageAndMakesAFaceWithAFixedImage()
        {
            QQFaceFile file = new QQFaceFile();
            string image = TestImages.Create("laughing")[0];
            QQFaceGroup group = new QQFaceGroup("funny");

            QQFace face = file.AddImage(image, group);

            Assert.Same(group, file.GroupCollection["funny"]);
            Assert.Equal(new[] { face }, group.QQFaceCollection);
            Assert.Equal("laughing", face.Name);
            Assert.Equal("laughi", face.ShortCutKey);
            Assert.Equal(File.ReadAllBytes(image), File.ReadAllBytes(face.OrgFile));
            // Originals are copied to temp/<group>/<name>.png, relative to the working directory.
            Assert.Equal(Path.GetFullPath(Path.Combine("temp", "funny", "laughing.png")), Path.GetFullPath(face.OrgFile));
            using (Bitmap fix = new Bitmap(face.FixFile))
            {
                // The fixed image is 20 by 20.
                Assert.Equal(new Size(20, 20), fix.Size);
            }
            file.ClearTemp();
            // ClearTemp removes the whole temp folder.
            Assert.False(Directory.Exists("temp"));
        }

        [Fact]
        public void FacesAndGroupsMoveOnePlaceAtATime()
        {
            QQFaceFile file = new QQFaceFile();
            QQFaceGroup group = AddFaces(file, "g1", "a", "b", "c");
            QQFaceGroup second = AddFaces(file, "g2", "d");
            QQFace a = group.QQFaceCollection[0], b = group.QQFaceCollection[1], c = group.QQFaceCollection[2];

            // Back means one place toward the end: a, b, c becomes b, a, c.
            file.MoveFaceBack(a);
            Assert.Equal(new[] { "b", "a", "c" }, Names(group));
            file.MoveFaceForward(c);
            Assert.Equal(new[] { "b", "c", "a" }, Names(group));
            // At either end a move does nothing: a is already last and b already first.
            file.MoveFaceBack(a);
            file.MoveFaceForward(b);
            Assert.Equal(new[] { "b", "c", "a" }, Names(group));
            // Swap exchanges two faces however far apart they are.
            file.SwapFacePosition(b, a);
            Assert.Equal(new[] { "a", "c", "b" }, Names(group));

            file.MoveGroupBack(group);
            Assert.Equal(new[] { second, group }, file.GroupCollection);
            // Group moves also stop at the ends.
            file.MoveGroupBack(group);
            file.MoveGroupForward(group);
            Assert.Equal(new[] { group, second }, file.GroupCollection);
            file.ClearTemp();
        }

        [Fact]
        public void FacesMoveOnlyToAGroupInTheFile()
        {
            QQFaceFile file = new QQFaceFile();
            QQFaceGroup group = AddFaces(file, "g1", "a", "b");
            QQFaceGroup second = AddFaces(file, "g2", "c");
            QQFace a = group.QQFaceCollection[0];

            // A group not in the file is ignored, and the face stays where it was.
            file.MoveFaceToGroup(a, new QQFaceGroup("elsewhere"));
            Assert.Equal(new[] { "a", "b" }, Names(group));
            Assert.Same(group, a.Group);

            file.MoveFaceToGroup(a, second);
            Assert.Equal(new[] { "b" }, Names(group));
            // A moved face is appended to the end of its new group.
            Assert.Equal(new[] { "c", "a" }, Names(second));
            Assert.Same(second, a.Group);
            file.ClearTemp();
        }

        [Fact]
        public void RemovingAGroupCanKeepItsFacesInAnother()
        {
            QQFaceFile file = new QQFaceFile();
            QQFaceGroup first = AddFaces(file, "g1", "a");
            QQFaceGroup second = AddFaces(file, "g2", "b", "c");
            QQFaceGroup third = AddFaces(file, "g3", "d");

            // The second argument receives the removed group's faces, appended after its own.
            file.RemoveGroup(second, first);
            Assert.Equal(new[] { first, third }, file.GroupCollection);
            Assert.Equal(new[] { "a", "b", "c" }, Names(first));

            // Only the faces passed are removed; c moves up a place.
            file.RemoveFace(first, new[] { first.QQFaceCollection[1] });
            Assert.Equal(new[] { "a", "c" }, Names(first));

            // Without a target group, the faces go with the removed group.
            file.RemoveGroup(third);
            Assert.Equal(new[] { first }, file.GroupCollection);
            file.ClearTemp();
        }

        [Fact]
        public void SavingOrExportingChosenFacesLeavesThemInTheirGroup()
        {
            QQFaceFile file = new QQFaceFile();
            QQFaceGroup group = AddFaces(file, "g1", "a", "b", "c");
            QQFaceGroup second = AddFaces(file, "g2", "d");
            QQFace[] chosen = { group.QQFaceCollection[1], group.QQFaceCollection[2] };
            string output = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            // Saving or exporting a subset must leave those faces in their group; the later move
            // checks they still belong to it.
            file.Compress(Path.Combine(output, "chosen.eip"), chosen, group);
            file.OutputImage(output, chosen, group);
            file.MoveFaceToGroup(chosen[0], second);

            Assert.Equal(new[] { "a", "c" }, Names(group));
            Assert.Equal(new[] { "d", "b" }, Names(second));
            file.ClearTemp();
        }

        [Fact]
        public void OutputImageCopiesTheOriginalsIntoAFolderPerGroup()
        {
            QQFaceFile file = new QQFaceFile();
            QQFaceGroup group = AddFaces(file, "g1", "a", "b");
            string output = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            file.OutputImage(output);

            // One subfolder per group, named after it, holding the original images.
            Assert.Equal(new[] { "a.png", "b.png" }, Directory.GetFiles(Path.Combine(output, "g1")).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(File.ReadAllBytes(group.QQFaceCollection[0].OrgFile), File.ReadAllBytes(Path.Combine(output, "g1", "a.png")));
            file.ClearTemp();
        }
    }
}
