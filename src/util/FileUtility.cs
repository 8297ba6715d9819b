using System;
using System.IO;
using System.Text.RegularExpressions;

namespace LiveVideoDownload.util
{
    public static class FileUtility
    {
        private const int GB = 1073741824;

        private const int MB = 1048576;

        private const int KB = 1024;

        public static string GetExtName(string extDirName, string id = "")
        {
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
                foreach (string text in files)
                {
                    string fileName = Path.GetFileName(text);
                    string destFileName = Path.Combine(destFolder, fileName);
                    File.Copy(text, destFileName);
                }
                string[] directories = Directory.GetDirectories(sourceFolder);
                foreach (string text2 in directories)
                {
                    string[] array = text2.Split('\\');
                    string path = array[array.Length - 1];
                    string destFolder2 = Path.Combine(destFolder, path);
                    CopyFolder(text2, destFolder2);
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
                foreach (string text in files)
                {
                    string fileName = Path.GetFileName(text);
                    string destFileName = Path.Combine(destFolder, fileName);
                    File.Move(text, destFileName);
                }
                string[] directories = Directory.GetDirectories(sourceFolder);
                foreach (string text2 in directories)
                {
                    string[] array = text2.Split('\\');
                    string path = array[array.Length - 1];
                    string destFolder2 = Path.Combine(destFolder, path);
                    MoveFolder(text2, destFolder2);
                }
                Directory.Delete(sourceFolder);
            }
            catch (Exception ex)
            {
                throw new Exception("move file Error:" + ex.Message + "\r\n source:" + ex.StackTrace);
            }
        }

        
        
        public static long getVideoSize(string path)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(path);
            long num = 0L;
            FileInfo[] files = directoryInfo.GetFiles();
            foreach (FileInfo fileInfo in files)
            {
                num += fileInfo.Length;
            }
            DirectoryInfo[] directories = directoryInfo.GetDirectories();
            foreach (DirectoryInfo directoryInfo2 in directories)
            {
                num += getVideoSize(directoryInfo2.FullName);
            }
            return num;
        }

        public static string getVideoFileSizeString(string fpath)
        {
            if (!Directory.Exists(fpath))
            {
                return "0";
            }
            long num = getVideoSize(fpath);
            if (num / 1073741824 >= 1)
            {
                return Math.Round((double)(num / 1073741824f), 2).ToString() + "GB";
            }
            if (num / 1048576 >= 1)
            {
                return Math.Round((double)(num / 1048576f), 2).ToString() + "MB";
            }
            if (num / 1024 >= 1)
            {
                return Math.Round((double)(num / 1024f), 2).ToString() + "KB";
            }
            return num + "B";
        }

        public static int getVideoFileCount(string fpath)
        {
            if (!Directory.Exists(fpath))
            {
                return 0;
            }
            DirectoryInfo directoryInfo = new DirectoryInfo(fpath);
            int num = 0;
            FileInfo[] files = directoryInfo.GetFiles();
            foreach (FileInfo fileInfo in files)
            {
                if (fileInfo.Name.EndsWith(".mp4") && fileInfo.Length > 0)
                {
                    num++;
                }
            }
            DirectoryInfo[] directories = directoryInfo.GetDirectories();
            foreach (DirectoryInfo fpath2 in directories)
            {
                num += getVideoFileCount(fpath2.FullName);
            }
            return num;
        }
    }
}
