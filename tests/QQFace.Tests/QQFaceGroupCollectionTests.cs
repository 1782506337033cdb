/*
 * Checks that the face file's group collection matches names without regard to case. Adding a
 * group whose name is already held merges its faces into the held group rather than adding a
 * second group.
 */
using Solnetro.IO.QQ;
using Xunit;

namespace Solnetro.Tests
{
    public class QQFaceGroupCollectionTests
    {
        [Fact]
        public void AddingAGroupWithAHeldNameMergesItsFacesIntoTheHeldGroup()
        {
            QQFaceFile file = new QQFaceFile();
            QQFaceGroup held = file.GroupCollection.Add("funny");
            QQFace first = new QQFace("a", held);
            held.QQFaceCollection.Add(first);
            QQFaceGroup repeat = new QQFaceGroup("funny");
            QQFace second = new QQFace("b", repeat);
            repeat.QQFaceCollection.Add(second);

            // Adding the repeat returns 0, the index of the group already held, not a new index.
            Assert.Equal(0, file.GroupCollection.Add(repeat));

            Assert.Single(file.GroupCollection);
            Assert.Equal(new[] { first, second }, held.QQFaceCollection);
            // The moved face now refers to the held group.
            Assert.Same(held, second.Group);
        }

        [Fact]
        public void NamesAreLookedUpWithoutRegardToCase()
        {
            QQFaceFile file = new QQFaceFile();
            file.GroupCollection.Add("Funny");
            QQFaceGroup sad = file.GroupCollection.Add("sad");

            Assert.Equal(1, file.GroupCollection.IndexOfKey("SAD"));
            Assert.Same(sad, file.GroupCollection["Sad"]);
            Assert.True(file.GroupCollection.Contains("funny"));
            Assert.False(file.GroupCollection.Contains("angry"));
            Assert.Null(file.GroupCollection["angry"]);
            // A null key finds nothing, and an empty name adds nothing and returns null. A name
            // held in another case returns the held group, so the count stays at two.
            Assert.Equal(-1, file.GroupCollection.IndexOfKey(null));
            Assert.Null(file.GroupCollection.Add(""));
            Assert.Same(sad, file.GroupCollection.Add("SAD"));
            Assert.Equal(2, file.GroupCollection.Count);
        }
    }
}
