/*
 * Manages Windows shortcut files that point at the running executable: it adds or removes a
 * startup-folder shortcut, reports whether one exists, and creates a desktop shortcut. Each public
 * method finds existing shortcuts through GetQuickFromFolder, which reads the target of every .lnk
 * file in a folder, and then calls CreateShortcut or DeleteFile. Shortcuts are read and written
 * through a late-bound COM shell object created from a class id, so no interop assembly is
 * referenced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace LiveVideoDownload.util
{
    public class ApplicationUtil
    {
        
        private const string QuickName = "小宾直播录制器";

        private string systemStartPath => Environment.GetFolderPath(Environment.SpecialFolder.Startup);

        /// <summary>
        /// Full path of the current process's main module; a shortcut counts as this app's only
        /// when its target equals this string exactly.
        /// </summary>
        private string appAllPath => System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;

        private string desktopPath => Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

        
        public void SetMeAutoStart(bool onOff = true)
        {
            if (onOff)
            {
                List<string> quickFromFolder = GetQuickFromFolder(systemStartPath, appAllPath);
                // Enabling keeps exactly one matching startup shortcut: with two or more, the
                // first one listed is kept and the rest are deleted; with none, one is created;
                // with exactly one, nothing changes.
                if (quickFromFolder.Count >= 2)
                {
                    for (int i = 1; i < quickFromFolder.Count; i++)
                    {
                        DeleteFile(quickFromFolder[i]);
                    }
                }
                else if (quickFromFolder.Count < 1)
                {
                    CreateShortcut(systemStartPath, QuickName, appAllPath, "小宾直播录制器-自媒体人必备工具箱");
                }
            }
            else
            {
                // Disabling deletes every startup shortcut whose target is this executable and
                // leaves shortcuts to other programs alone.
                List<string> quickFromFolder = GetQuickFromFolder(systemStartPath, appAllPath);
                if (quickFromFolder.Count > 0)
                {
                    for (int j = 0; j < quickFromFolder.Count; j++)
                    {
                        DeleteFile(quickFromFolder[j]);
                    }
                }
            }
        }

        
        public bool GetMeAutoStart()
        {
            bool result = false;
            if (GetQuickFromFolder(systemStartPath, appAllPath).Count > 0)
            {
                result = true;
            }
            return result;
        }

        
        /// <summary>
        /// Returns false instead of throwing when any step fails, including COM creation or saving;
        /// the icon defaults to the target file when none is given.
        /// </summary>
        private bool CreateShortcut(string directory, string shortcutName, string targetPath, string description = null, string iconLocation = null)
        {
            try
            {
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                string shortcutPath = Path.Combine(directory, $"{shortcutName}.lnk");
                dynamic shell = Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8")));
                dynamic shortcut = shell.CreateShortcut(shortcutPath);
                shortcut.TargetPath = targetPath;
                shortcut.WorkingDirectory = Path.GetDirectoryName(targetPath);
                shortcut.WindowStyle = 1;
                shortcut.Description = description;
                shortcut.IconLocation = (string.IsNullOrWhiteSpace(iconLocation) ? targetPath : iconLocation);
                shortcut.Save();
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        
        private List<string> GetQuickFromFolder(string directory, string targetPath)
        {
            List<string> list = new List<string>();
            // Directory.GetFiles throws when the folder does not exist, so the folder must exist
            // before this is called.
            string[] files = Directory.GetFiles(directory, "*.lnk");
            if (files == null || files.Length < 1)
            {
                return list;
            }
            for (int i = 0; i < files.Length; i++)
            {
                // Targets are compared with ordinal, case-sensitive equality, so a target
                // differing only in letter case does not match.
                if (GetAppPathFromQuick(files[i]) == targetPath)
                {
                    list.Add(files[i]);
                }
            }
            return list;
        }

        
        private string GetAppPathFromQuick(string shortcutPath)
        {
            if (File.Exists(shortcutPath))
            {
                dynamic shell = Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8")));
                dynamic shortcut = shell.CreateShortcut(shortcutPath);
                return shortcut.TargetPath;
            }
            return "";
        }

        
        private void DeleteFile(string path)
        {
            // Only an attribute value of exactly Directory takes the recursive branch; any other
            // combination of attributes is deleted as a file.
            if (File.GetAttributes(path) == FileAttributes.Directory)
            {
                Directory.Delete(path, recursive: true);
            }
            else
            {
                File.Delete(path);
            }
        }

        
        /// <summary>
        /// A call with no arguments binds to this overload rather than the one with optional
        /// parameters, and it creates the shortcut without checking for an existing one.
        /// </summary>
        public void CreateDesktopQuick()
        {
            CreateShortcut(desktopPath, QuickName, appAllPath, "小宾直播录制器-自媒体人必备工具箱");
        }

        
        public void CreateDesktopQuick(string desktopPath = "", string quickName = "", string appPath = "")
        {
            // Creates a shortcut only when none in the folder already targets appPath.
            if (GetQuickFromFolder(desktopPath, appPath).Count < 1)
            {
                CreateShortcut(desktopPath, quickName, appPath, "小宾直播录制器-自媒体人必备工具箱");
            }
        }
    }
}
