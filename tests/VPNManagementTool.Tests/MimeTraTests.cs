/*
 * Checks the MimeTra helpers directly, without a server or login. The progress and wait forms must
 * run the given method and close. ComFuncs reserves temp names, tests folders for write access,
 * lists files by extension, and moves or shortens paths. StringUtils picks, counts, strips and
 * classifies strings. The file test works in a fresh folder under the temp path and deletes it in
 * finally.
 */
using System;
using System.IO;
using System.Linq;
using MimeTra;
using Xunit;

namespace VPNManagementTool.Tests
{
    public class MimeTraTests
    {
        [Fact]
        public void ProgressFormRunsTheMethodAndCloses()
        {
            bool ran = false;
            using (var form = new ProgressForm(ProgressForm.Fadein.RightNow))
            {
                // The method reports progress halfway through, so ChangeProgress must work when
                // called from inside it.
                form.ShowWaitForm(null, "work", () => { form.ChangeProgress(0.5, "half"); ran = true; });
            }
            Assert.True(ran);
        }

        [Fact]
        public void WaitFormRunsTheMethodAndCloses()
        {
            bool ran = false;
            using (var form = new WaitForm(WaitForm.Fadein.RightNow, WaitForm.Frame.Window))
            {
                form.ShowWaitForm(null, "work", () => ran = true);
                // By the time ShowWaitForm returns, the form is no longer visible.
                Assert.False(form.Visible);
            }
            Assert.True(ran);
        }

        [Fact]
        public void TempFilenamesAreReservedAndFilesListedByExtension()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // Names are numbered from tmp0 and each call creates its file, so the second call
                // moves on to tmp1.
                string first = ComFuncs.GetTempFilename(dir);
                string second = ComFuncs.GetTempFilename(dir);
                Assert.Equal(Path.Combine(dir, "tmp0.tmp"), first);
                Assert.Equal(Path.Combine(dir, "tmp1.tmp"), second);
                Assert.True(File.Exists(first));
                Assert.True(ComFuncs.WritableDirectory(dir));
                Assert.False(ComFuncs.WritableDirectory(Path.Combine(dir, "missing")));

                File.WriteAllText(Path.Combine(dir, "a.txt"), "");
                File.WriteAllText(Path.Combine(dir, "b.WAV"), "");
                // Both "*.txt" and ".wav" work as patterns, and matching ignores case, because
                // b.WAV is found by ".wav".
                string[] found = ComFuncs.GetExtFiles(dir, "*.txt", ".wav").Select(Path.GetFileName).OrderBy(n => n).ToArray();
                Assert.Equal(new[] { "a.txt", "b.WAV" }, found);
                // With no pattern all four files count: the two reserved temp files and the two
                // just written.
                Assert.Equal(4, ComFuncs.GetExtFiles(dir).Length);
                Assert.Empty(ComFuncs.GetExtFiles(Path.Combine(dir, "missing"), "txt"));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void PathsAreMovedAndShortened()
        {
            char s = Path.DirectorySeparatorChar;
            string src = "root" + s + "src";
            Assert.Equal(Path.Combine("dest", "sub", "f.txt"), ComFuncs.ChangeFilePath(src + s + "sub" + s + "f.txt", src, "dest"));
            // A path outside the source folder keeps only its file name under the destination.
            Assert.Equal(Path.Combine("dest", "f.txt"), ComFuncs.ChangeFilePath("other" + s + "sub" + s + "f.txt", src, "dest"));

            string path = string.Join(s.ToString(), "root", "aaaa", "bbbb", "cccc", "f.txt");
            Assert.Equal(path, ComFuncs.EllipsisPathString(path, p => p.Length <= 25));
            // The path is 25 characters long. At a limit of 22, folders after the first are
            // dropped from the front until the test passes, giving 19 characters. The ellipsis is
            // always wrapped in backslashes, whatever the separator.
            Assert.Equal("root\\...\\cccc" + s + "f.txt", ComFuncs.EllipsisPathString(path, p => p.Length <= 22));
            // With the third argument true, folders are dropped from the end side instead, so aaaa
            // stays and cccc goes.
            Assert.Equal("root" + s + "aaaa\\...\\f.txt", ComFuncs.EllipsisPathString(path, p => p.Length <= 22, true));
            // If no length passes, only the first folder and the file name remain.
            Assert.Equal("root\\...\\f.txt", ComFuncs.EllipsisPathString(path, p => false));
        }

        [Fact]
        public void StringUtilsPickCountFilterAndClassify()
        {
            // Returns the first value that is neither null nor empty, or an empty string when
            // there is none.
            Assert.Equal("b", StringUtils.NonNullEmpty(null, "", "b", "c"));
            Assert.Equal("", StringUtils.NonNullEmpty(null, ""));
            Assert.Equal(2, StringUtils.CountNonNullEmpty(null, "a", "", "b"));
            Assert.Equal("0312345678", StringUtils.RemoveUnnumeric("03-1234-5678"));
            Assert.Equal("abc", StringUtils.RemoveChars("a-b c", "- "));
            Assert.True(StringUtils.Contains("user@example", "@"));
            Assert.False(StringUtils.Contains("user", "@"));

            Assert.True(StringUtils.IsAscii("Head Office 1"));
            Assert.False(StringUtils.IsAscii("本社"));
            // An empty string does not count as ASCII.
            Assert.False(StringUtils.IsAscii(""));
            Assert.True(StringUtils.IsKatakana("ホンシャ ｼｼｬ"));
            Assert.True(StringUtils.IsFullwidthKatakana("ホンシャ"));
            Assert.False(StringUtils.IsFullwidthKatakana("ｼｼｬ"));
            Assert.True(StringUtils.IsHalfwidthKatakana("ｼｼｬ"));
            Assert.False(StringUtils.IsHalfwidthKatakana("ホンシャ"));
        }
    }
}
