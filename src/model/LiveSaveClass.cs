/*
 * Starts the ffmpeg tools from the configured ffmpeg folder as hidden child processes and waits
 * for them to finish; the preview methods use this to copy the first ten seconds of a stream link
 * or a file to a target.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

namespace LiveVideoDownload.model
{
    public class LiveSaveClass
    {
        /// <summary>
        /// 取直播流的前 10 秒作为预览视频
        /// </summary>
        public void ConvertVideoReview(DataItem data, string target)
        {
            this.ConvertVideoReview(data.livelink, target);
        }

        /// <summary>
        /// 取视频文件的前 10 秒作为预览视频
        /// </summary>
        public void ConvertVideoReview(string source, string target)
        {
            // -y overwrites an existing target without asking, and -t 10 after the input caps the
            // output at ten seconds; whether the run succeeded is not passed on.
            RunTool("ffmpeg", "-y -i \"" + source + "\" -t 10 \"" + target + "\"", out _);
        }

        /// <summary>
        /// 运行 ffmpeg 设置目录下的 ffmpeg 或 ffprobe，等待结束；返回是否成功结束（找不到程序时为 false）
        /// </summary>
        public static bool RunTool(string tool, string arguments, out string output)
        {
            ProcessStartInfo info = new ProcessStartInfo(Path.Combine(Setting.getConfig("ffmpeg"), tool), arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            output = "";
            try
            {
                using (Process process = Process.Start(info))
                {
                    // Standard error is drained asynchronously with no handler attached, so ffmpeg
                    // cannot stall on a full error pipe while standard output is read to the end.
                    process.BeginErrorReadLine();
                    output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    return process.ExitCode == 0;
                }
            }
            catch (Win32Exception)
            {
                // Process.Start throws Win32Exception when the program can't be found or started;
                // any other exception still reaches the caller.
                return false;
            }
        }
    }
}
