/*
 * Looks up an appSettings value: a missing key gives null, values containing :// or a rooted path
 * come back unchanged, and only a relative path is joined to the program folder, e.g. data becomes
 * basefolder\data.
 */
using System;
using System.Configuration;
using System.IO;

namespace LiveVideoDownload.model
{
    public class Setting
    {
        /// <summary>
        /// App.config 的 appSettings 值；相对路径以程序目录为准
        /// </summary>
        public static string getConfig(string key)
        {
            string value = ConfigurationManager.AppSettings[key];
            if (value == null || value.Contains("://") || Path.IsPathRooted(value))
            {
                return value;
            }
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, value);
        }
    }
}
