/*
 * Tests writing and reading face packages as compound storage files. A face file packed with
 * Compress and read back with Decompress must return the same groups, faces, shortcuts and image
 * bytes. An .eip has a Config storage whose Face.Xml stream lists groups and faces, and a Files
 * storage with one child per group whose streams are named by FileIndex. An .eif has one child
 * storage of image streams per group. Non-compound files and other extensions are refused.
 */
using System.IO;
using System.Linq;
using System.Text;
using Solnetro.IO.CompoundFile;
using Solnetro.IO.QQ;
using Xunit;

namespace Solnetro.Tests
{
    public class StorageTests
    {
        /// <summary>
        /// Each test packs into its own randomly named temporary folder, so packages from different
        /// tests never share a path.
        /// </summary>
        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void PackageRoundTripKeepsGroupsFacesAndImages()
        {
            QQFaceFile file = new QQFaceFile();
            file.AddImage(TestImages.Create("one", "two"), new QQFaceGroup("a"));
            file.AddImage(TestImages.Create("three"), new QQFaceGroup("搞笑"));
            // Index 1 of group "a" is the face made from "two". Giving it a shortcut checks that
            // shortcuts survive the round trip.
            file.GroupCollection["a"].QQFaceCollection[1].ShortCutKey = "duo";
            // "Config" in the package's name must not change where its images are unpacked.
            string package = Path.Combine(NewFolder(), "MyConfig.eip");
            file.Compress(package);

            QQFaceFile loaded = new QQFaceFile();
            Assert.True(loaded.Decompress(package));

            // Group order and the non-ASCII group name both come back unchanged.
            Assert.Equal(new[] { "a", "搞笑" }, loaded.GroupCollection.Select(g => g.Name));
            for (int i = 0; i < file.GroupCollection.Count; i++)
            {
                QQFaceCollection faces = file.GroupCollection[i].QQFaceCollection;
                QQFaceCollection loadedFaces = loaded.GroupCollection[i].QQFaceCollection;
                Assert.Equal(faces.Select(f => f.ID), loadedFaces.Select(f => f.ID));
                for (int j = 0; j < faces.Count; j++)
                {
                    Assert.Equal(faces[j].Name, loadedFaces[j].Name);
                    Assert.Equal(faces[j].ShortCutKey, loadedFaces[j].ShortCutKey);
                    // Loaded faces point to unpacked copies, so the test compares image bytes, not
                    // paths.
                    Assert.Equal(File.ReadAllBytes(faces[j].OrgFile), File.ReadAllBytes(loadedFaces[j].OrgFile));
                    Assert.Equal(File.ReadAllBytes(faces[j].FixFile), File.ReadAllBytes(loadedFaces[j].FixFile));
                }
            }
            loaded.ClearTemp();
        }

        private static void WriteStream(Storage storage, string name, byte[] bytes)
        {
            using (StorageStream stm = storage.CreateStream(name))
            {
                stm.Write(bytes, 0, bytes.Length);
            }
        }

        [Fact]
        public void AGroupListedWithoutItsStorageLeavesTheOtherGroupsToLoad()
        {
            string package = Path.Combine(NewFolder(), "pack.eip");
            byte[] image = File.ReadAllBytes(TestImages.Create("x")[0]);
            string face = "<FACE id=\"id1\" shortcut=\"s\" tip=\"x\" multiframe=\"1\" FileIndex=\"0\"><FILE ORG>id1.png</FILE ORG><FILE FIXED>id1fixed.png</FILE FIXED></FACE>";
            // Face.Xml lists groups "gone" and "b" with the same face at FileIndex 0. Only "b"
            // gets a storage under Files, holding the streams "0" and "0fixed" for that face.
            using (Storage stg = StorageFile.CreateStorageFile(package))
            {
                using (Storage config = stg.CreateStorage("Config"))
                {
                    WriteStream(config, "Face.Xml", Encoding.UTF8.GetBytes("<FACESETTING><CUSTOMFACEGROUP name=\"gone\">" + face + "</CUSTOMFACEGROUP><CUSTOMFACEGROUP name=\"b\">" + face + "</CUSTOMFACEGROUP></FACESETTING>"));
                }
                using (Storage files = stg.CreateStorage("Files"))
                using (Storage group = files.CreateStorage("b"))
                {
                    WriteStream(group, "0", image);
                    WriteStream(group, "0fixed", image);
                }
            }

            QQFaceFile file = new QQFaceFile();
            Assert.True(file.Decompress(package));

            Assert.Equal(new[] { "gone", "b" }, file.GroupCollection.Select(g => g.Name));
            // The group without a storage stays listed, in XML order, but holds no faces, while
            // "b" still loads its image.
            Assert.Empty(file.GroupCollection["gone"].QQFaceCollection);
            Assert.Equal(image, File.ReadAllBytes(file.GroupCollection["b"].QQFaceCollection[0].OrgFile));
            file.ClearTemp();
        }

        [Fact]
        public void EifPackageGivesAGroupPerChildWithFixImagesPaired()
        {
            string package = Path.Combine(NewFolder(), "pack.eif");
            // Written out of order: reading lists them as 0, 1, 0fix, 1fix.
            string[] names = { "1fix", "0", "0fix", "1" };
            // images[i] holds the colour written for names[i], so each stream name maps to one
            // known image.
            string[] images = TestImages.Create(names);
            using (Storage stg = StorageFile.CreateStorageFile(package))
            {
                using (Storage sub = stg.CreateStorage("x"))
                {
                    for (int i = 0; i < names.Length; i++)
                    {
                        WriteStream(sub, names[i], File.ReadAllBytes(images[i]));
                    }
                }
                // An empty child storage yields no group, as the single-group check below shows.
                stg.CreateStorage("y").Dispose();
            }

            QQFaceFile file = new QQFaceFile();
            Assert.True(file.Decompress(package));

            QQFaceGroup group = Assert.Single(file.GroupCollection);
            // The group is named from the package's file name without its extension, followed by
            // the child storage name: "pack" plus "x".
            Assert.Equal("packx", group.Name);
            Assert.Equal(2, group.QQFaceCount);
            for (int i = 0; i < 2; i++)
            {
                string dir = Path.GetDirectoryName(images[0]);
                // Faces come out in the order 0, 1. Each one pairs the image from stream i with
                // the image from i+"fix", whatever order the streams were written in.
                Assert.Equal(File.ReadAllBytes(Path.Combine(dir, i + ".png")), File.ReadAllBytes(group.QQFaceCollection[i].OrgFile));
                Assert.Equal(File.ReadAllBytes(Path.Combine(dir, i + "fix.png")), File.ReadAllBytes(group.QQFaceCollection[i].FixFile));
            }
            file.ClearTemp();
        }

        [Fact]
        public void DecompressRejectsOtherFilesAndUnknownExtensions()
        {
            string folder = NewFolder();
            string text = Path.Combine(folder, "plain.eip");
            File.WriteAllText(text, "not a compound file");
            string unknown = Path.Combine(folder, "unknown.zzz");
            using (Storage stg = StorageFile.CreateStorageFile(unknown))
            {
                stg.CreateStorage("x").Dispose();
            }

            // The .zzz file is a real compound file, so its rejection below rests on the extension
            // alone. plain.eip is rejected because it is not a compound file.
            Assert.True(StorageFile.IsStorageFile(unknown));
            Assert.False(new QQFaceFile().Decompress(text));
            Assert.False(new QQFaceFile().Decompress(unknown));
        }
    }
}
