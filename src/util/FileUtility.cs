/*
 * Static file-system helpers: turning a name into a folder-safe string, recursively copying or
 * moving a directory tree, and totalling the size or counting the non-empty .mp4 files under a
 * folder. The size and count methods recurse through every subdirectory. The copy and move methods
 * wrap any failure in a new Exception carrying the message and stack trace as text.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace LiveVideoDownload.util
{
    public static class FileUtility
    {
        /// <summary>
        /// Unit sizes in bytes; used with long division, so size / GB reaches 1 only from a full
        /// 1,073,741,824 bytes.
        /// </summary>
        private const int GB = 1073741824;

        private const int MB = 1048576;

        private const int KB = 1024;

        public static string GetExtName(string extDirName, string id = "")
        {
            // Two passes: the first strips a list of ASCII and full-width punctuation, the second
            // drops anything that is not an ASCII letter, digit, underscore or CJK ideograph in
            // the 一 to 龥 range; for example "abc-12 测试!" becomes "abc12测试", and a name that ends
            // up empty falls back to id.
            extDirName = Regex.Replace(extDirName, "[/\\[ \\] \\^ \\-_*×――(^)$%~!@#$…&%￥—+=<>《》!！??？:：•`·、。，；,.;\"‘’“”-]", "");
            extDirName = Regex.Replace(extDirName, "[^a-zA-Z0-9_一-龥]", "").Trim();
            if (extDirName == "")
            {
                extDirName = id;
            }
            return extDirName;
        }

        public static void CopyFolder(string sourceFolder, string destFolder)
        {
            try
            {
                if (!Directory.Exists(destFolder))
                {
                    Directory.CreateDirectory(destFolder);
                }
                string[] files = Directory.GetFiles(sourceFolder);
                foreach (string file in files)
                {
                    string fileName = Path.GetFileName(file);
                    string destFileName = Path.Combine(destFolder, fileName);
                    // File.Copy is called without overwrite, so a file of the same name already in
                    // the destination makes the copy fail.
                    File.Copy(file, destFileName);
                }
                string[] directories = Directory.GetDirectories(sourceFolder);
                foreach (string subFolder in directories)
                {
                    // The subfolder name is the text after the last backslash, and the recursion
                    // rebuilds the same tree under destFolder; a nested failure is wrapped again
                    // at each level.
                    string[] names = subFolder.Split('\\');
                    string name = names[names.Length - 1];
                    string destSubFolder = Path.Combine(destFolder, name);
                    CopyFolder(subFolder, destSubFolder);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("copy file Error:" + ex.Message + "\r\n source:" + ex.StackTrace);
            }
        }

        public static void MoveFolder(string sourceFolder, string destFolder)
        {
            try
            {
                if (!Directory.Exists(destFolder))
                {
                    Directory.CreateDirectory(destFolder);
                }
                string[] files = Directory.GetFiles(sourceFolder);
                foreach (string file in files)
                {
                    string fileName = Path.GetFileName(file);
                    string destFileName = Path.Combine(destFolder, fileName);
                    File.Move(file, destFileName);
                }
                string[] directories = Directory.GetDirectories(sourceFolder);
                foreach (string subFolder in directories)
                {
                    string[] names = subFolder.Split('\\');
                    string name = names[names.Length - 1];
                    string destSubFolder = Path.Combine(destFolder, name);
                    MoveFolder(subFolder, destSubFolder);
                }
                // The source folder is removed last and non-recursively, which works because its
                // files were moved out and each subfolder was deleted by its own recursive call.
                Directory.Delete(sourceFolder);
            }
            catch (Exception ex)
            {
                throw new Exception("move file Error:" + ex.Message + "\r\n source:" + ex.StackTrace);
            }
        }

        
        
        /// <summary>
        /// Sums the length of every file of any type under path, recursing into all subdirectories.
        /// </summary>
        public static long getVideoSize(string path)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(path);
            long size = 0L;
            FileInfo[] files = directoryInfo.GetFiles();
            foreach (FileInfo fileInfo in files)
            {
                size += fileInfo.Length;
            }
            DirectoryInfo[] directories = directoryInfo.GetDirectories();
            foreach (DirectoryInfo subDirectory in directories)
            {
                size += getVideoSize(subDirectory.FullName);
            }
            return size;
        }

        public static string getVideoFileSizeString(string fpath)
        {
            if (!Directory.Exists(fpath))
            {
                // A missing folder returns "0" with no unit.
                return "0";
            }
            long size = getVideoSize(fpath);
            // Picks the largest unit with a whole count and rounds to two places; for example
            // 1,572,864 bytes gives 0 for GB and 1 for MB, so the result is 1.5MB.
            if (size / GB >= 1)
            {
                return Math.Round(size / (float)GB, 2).ToString() + "GB";
            }
            if (size / MB >= 1)
            {
                return Math.Round(size / (float)MB, 2).ToString() + "MB";
            }
            if (size / KB >= 1)
            {
                return Math.Round(size / (float)KB, 2).ToString() + "KB";
            }
            return size + "B";
        }

        public static int getVideoFileCount(string fpath)
        {
            if (!Directory.Exists(fpath))
            {
                return 0;
            }
            DirectoryInfo directoryInfo = new DirectoryInfo(fpath);
            int count = 0;
            FileInfo[] files = directoryInfo.GetFiles();
            foreach (FileInfo fileInfo in files)
            {
                // Counts only non-empty files whose name ends in lowercase .mp4, because the
                // suffix check is case-sensitive.
                if (fileInfo.Name.EndsWith(".mp4") && fileInfo.Length > 0)
                {
                    count++;
                }
            }
            DirectoryInfo[] directories = directoryInfo.GetDirectories();
            foreach (DirectoryInfo subDirectory in directories)
            {
                count += getVideoFileCount(subDirectory.FullName);
            }
            return count;
        }
    }
}
