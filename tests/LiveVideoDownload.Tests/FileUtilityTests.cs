/*
 * Tests FileUtility's name cleaning, the video size and count over a folder tree, and folder copy
 * and move, each in a fresh temp folder. The assembly attribute here turns off parallel runs for
 * the whole test assembly, so tests sharing the token file and config folder do not overlap.
 */
using LiveVideoDownload.util;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LiveVideoDownload.Tests
{
    public class FileUtilityTests
    {
        private static string NewFolder(string name)
        {
            // A random suffix keeps each run's folders apart; they are not deleted afterwards.
            string folder = Path.Combine(Path.GetTempPath(), "lvd-" + name + "-" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Theory]
        [InlineData("【主播】小蓝~直播!! abc_123", "", "主播小蓝直播abc123")]
        [InlineData("!!~~《》…", "7788", "7788")]
        public void GetExtNameKeepsLettersDigitsAndChineseOrFallsBackToId(string name, string id, string expected)
        {
            // Only letters, digits and Chinese characters remain; when nothing remains, the id is
            // returned instead.
            Assert.Equal(expected, FileUtility.GetExtName(name, id));
        }

        [Fact]
        public void VideoSizeAndCountWalkSubFoldersAndSkipEmptyFiles()
        {
            string folder = NewFolder("size");
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            File.WriteAllBytes(Path.Combine(folder, "a.mp4"), new byte[2048]);
            File.WriteAllBytes(Path.Combine(folder, "note.txt"), new byte[100]);
            File.WriteAllBytes(Path.Combine(folder, "sub", "b.mp4"), new byte[1024]);
            File.WriteAllBytes(Path.Combine(folder, "sub", "empty.mp4"), new byte[0]);

            // The expected size is formatted with ToString, so it follows the current culture's
            // decimal mark. The count of 2 leaves out both the text file and the empty .mp4.
            Assert.Equal(3.1.ToString() + "KB", FileUtility.getVideoFileSizeString(folder));
            Assert.Equal(2, FileUtility.getVideoFileCount(folder));
            // A missing folder gives "0" and 0 instead of an exception.
            Assert.Equal("0", FileUtility.getVideoFileSizeString(Path.Combine(folder, "missing")));
            Assert.Equal(0, FileUtility.getVideoFileCount(Path.Combine(folder, "missing")));
        }

        [Fact]
        public void CopyFolderKeepsSourceAndMoveFolderRemovesIt()
        {
            string source = NewFolder("source");
            File.WriteAllText(Path.Combine(source, "1.mp4"), "one");
            File.WriteAllText(Path.Combine(source, "2.mp4"), "two");
            // The destinations sit inside fresh folders but do not exist yet, so copy and move
            // have to create them.
            string copy = Path.Combine(NewFolder("copy"), "dest");
            string moved = Path.Combine(NewFolder("move"), "dest");

            FileUtility.CopyFolder(source, copy);
            Assert.Equal("two", File.ReadAllText(Path.Combine(copy, "2.mp4")));
            Assert.True(File.Exists(Path.Combine(source, "1.mp4")));

            // The move reuses the source left intact by the copy, and checks both that files
            // arrive and that the source folder is gone.
            FileUtility.MoveFolder(source, moved);
            Assert.Equal("one", File.ReadAllText(Path.Combine(moved, "1.mp4")));
            Assert.False(Directory.Exists(source));
        }
    }
}
