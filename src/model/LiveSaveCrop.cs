/*
 * Builds and runs an ffmpeg filter graph from a VideoCropConfigModel: drawtext overlays, a volume
 * and pitch change, a speed change and a corner image. The preview constructor keeps the default
 * config for the caller to replace. The record constructor loads the room's crop config if it
 * exists, reads one segment's record data and crops straight away. cropVideo probes the source for
 * an audio sample rate, turns each setting into filters, writes the graph to a script file beside
 * the target and runs ffmpeg on it.
 */
using LiveVideoDownload.model.video;
using LiveVideoDownload.view.VideoCrop;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using static System.FormattableString;

namespace LiveVideoDownload.model
{
    /// <summary>
    /// 按裁剪设置处理视频（ffmpeg）：文字、音频、速度、图片
    /// </summary>
    public class LiveSaveCrop
    {
        /// <summary>
        /// Corner names in the index order position expects; an unknown name gives IndexOf -1, and
        /// since -1 % 2 is -1 and -1 &lt; 2, position treats it as top-left.
        /// </summary>
        private static readonly string[] Corners = { "左上", "右上", "左下", "右下" };

        /// <summary>
        /// When true, every enabled text shows its own Text for the whole video instead of
        /// per-second record values.
        /// </summary>
        private readonly bool review;

        /// <summary>
        /// Set only by the record constructor; textList reads it only when review is false and a
        /// text is not custom.
        /// </summary>
        private readonly VideoCropRecordData recordData;

        public VideoCropConfigModel Config { get; set; } = new VideoCropConfigModel();

        public LiveSaveCrop(bool review)
        {
            this.review = review;
        }

        /// <summary>
        /// 按录制信息文件（视频目录\crop\日期.info.txt）裁剪第 infoPostion 段视频到 crop 目录
        /// </summary>
        public LiveSaveCrop(string infoFile, int infoPostion, string id, int n)
        {
            // Crop settings for a room live in data\config\id.crop.config.json; without that file
            // the property's default config stays.
            string config = Path.Combine(Path.Combine(Setting.getConfig("data"), "config"), id + ".crop.config.json");
            if (File.Exists(config))
            {
                this.Config = JsonConvert.DeserializeObject<VideoCropConfigModel>(File.ReadAllText(config));
            }
            this.recordData = new VideoCropRecordData(infoFile, infoPostion);
            string cropFolder = Path.GetDirectoryName(infoFile);
            // Example: infoFile D:\v\crop\a.info.txt with infoPostion 3 gives name a_3.mp4, so the
            // source is D:\v\a_3.mp4 and the target is D:\v\crop\a_3.mp4.
            string name = Path.GetFileName(infoFile).Replace(".info.txt", "") + "_" + infoPostion + ".mp4";
            this.cropVideo(Path.Combine(Path.GetDirectoryName(cropFolder), name), Path.Combine(cropFolder, name));
        }

        /// <summary>
        /// Returns true only when ffmpeg exits with 0 and leaves a non-empty target; a missing
        /// source gives false before any tool runs.
        /// </summary>
        public bool cropVideo(string source, string target)
        {
            if (!File.Exists(source))
            {
                return false;
            }
            LiveSaveClass.RunTool("ffprobe", "-v error -print_format json -show_streams \"" + source + "\"", out string probe);
            // The probe's exit status is ignored; the first stream with a sample_rate counts as
            // the audio stream, and a null rate (no such stream, or empty probe output) drops
            // every audio filter and the audio map.
            string sampleRate = JsonConvert.DeserializeObject<LiveGetInfoModel>(probe)?.streams?.FirstOrDefault(s => s.sample_rate != null)?.sample_rate;
            VideoCropVideoUpdateList update = new VideoCropVideoUpdateList()
            {
                TextList = this.textList(),
                AudioItem = this.Config.audio,
                SpeedItem = this.Config.speed,
                ThumbItem = this.Config.thumb,
            };

            // Each enabled text becomes one drawtext filter in textList order; later filters draw
            // over earlier ones.
            List<string> video = update.TextList.textLists.Select(drawtext).ToList();
            List<string> audio = new List<string>();
            if (update.AudioItem.Status && sampleRate != null)
            {
                int rate = int.Parse(sampleRate);
                int tone = update.AudioItem.Tone;
                // asetrate multiplies the rate by Tone to raise pitch, aresample returns to the
                // original rate and atempo 1/Tone restores the duration; e.g. 44100 Hz and Tone 2
                // give asetrate=88200,aresample=44100,atempo=0.5. Invariant keeps '.' as the
                // decimal separator in every culture.
                audio.Add(Invariant($"volume={update.AudioItem.Volume},asetrate={rate * tone},aresample={rate},atempo={1.0 / tone}"));
            }
            if (update.SpeedItem.Status)
            {
                // Video timestamps and audio tempo change by the same factor so the two stay in
                // step; e.g. Speed 2 gives setpts=PTS/2 and atempo=2.
                video.Add(Invariant($"setpts=PTS/{update.SpeedItem.Speed}"));
                audio.Add(Invariant($"atempo={update.SpeedItem.Speed}"));
            }

            string inputs = "-i \"" + source + "\"";
            // null is ffmpeg's pass-through filter, so the [0:v] chain is never empty.
            string graph = "[0:v]" + (video.Count > 0 ? string.Join(",", video) : "null");
            // An image path that does not exist skips the overlay without error.
            if (update.ThumbItem.Status && File.Exists(update.ThumbItem.Thumb))
            {
                inputs += " -i \"" + update.ThumbItem.Thumb + "\"";
                // The filtered video is labelled [main] and the image (input 1) is placed at the
                // chosen corner, Margin pixels in from both edges.
                graph += "[main];[main][1:v]overlay=" + position(Array.IndexOf(Corners, update.ThumbItem.Location), "main_w-overlay_w", "main_h-overlay_h", update.ThumbItem.Margin);
            }
            // Example with one text, no audio settings and no image:
            // [0:v]drawtext=...[v];[0:a]anull[a].
            graph += "[v]";
            string maps = "-map \"[v]\"";
            if (sampleRate != null)
            {
                // anull passes audio through unchanged when no audio filter applies.
                graph += ";[0:a]" + (audio.Count > 0 ? string.Join(",", audio) : "anull") + "[a]";
                maps += " -map \"[a]\"";
            }

            string script = target + ".filter.txt";
            // Putting the graph in a script file keeps long escaped text off the command line; the
            // file is deleted after ffmpeg returns.
            File.WriteAllText(script, graph);
            bool ok = LiveSaveClass.RunTool("ffmpeg", "-y " + inputs + " -filter_complex_script \"" + script + "\" " + maps + " \"" + target + "\"", out _);
            File.Delete(script);
            return ok && File.Exists(target) && new FileInfo(target).Length > 0;
        }

        /// <summary>
        /// 预览时每个文字显示自己的内容；录制裁剪时在线人数与时间按录制信息逐秒显示
        /// </summary>
        private VideoCropVideoUpdateTextList textList()
        {
            VideoCropVideoUpdateTextList list = new VideoCropVideoUpdateTextList();
            // Texts are taken in the fixed order online, time, custom, skipping disabled ones.
            foreach (VideoCropTextItem item in new[] { this.Config.texts.Online, this.Config.texts.TimeText, this.Config.texts.Custom }.Where(t => t.Status))
            {
                // Preview texts and custom texts get a single entry with TimeLen 0, which drawtext
                // leaves without an enable window, so they show for the whole video.
                if (this.review || item.Model == (int)VideoCropTextItem.CropModel.CUSTOM)
                {
                    list.textLists.Add(textOf(item, item.Text, 0, 0));
                    continue;
                }
                foreach (VideoCropRecordDataItem record in this.recordData.Datas)
                {
                    // Otherwise each record adds one entry that shows the online count (ONLINE
                    // model) or the date text (any other model) for one second starting at
                    // record.sec.
                    list.textLists.Add(textOf(item, item.Model == (int)VideoCropTextItem.CropModel.ONLINE ? record.online : record.sdate, record.sec, 1));
                }
            }
            return list;
        }

        private static TextList textOf(VideoCropTextItem item, string content, int sec, int timeLen)
        {
            return new TextList()
            {
                Content = content,
                Sec = sec,
                TimeLen = timeLen,
                location = Array.IndexOf(Corners, item.Location),
                Color = item.Color,
                Fontsize = item.Fontsize,
            };
        }

        private static string drawtext(TextList text)
        {
            // expansion=none prints % sequences literally; the text sits 10 pixels in from its
            // corner, measured by its own size.
            string filter = Invariant($"drawtext=expansion=none:text={escape(text.Content)}:fontcolor={text.Color}:fontsize={text.Fontsize}:")
                + position(text.location, "w-text_w", "h-text_h", 10);
            // With TimeLen 0 the text is always shown; otherwise the product of the two
            // comparisons works as AND, e.g. Sec 5 shows for 5 ≤ t < 6.
            return text.TimeLen > 0 ? filter + Invariant($":enable='gte(t,{text.Sec})*lt(t,{text.Sec + text.TimeLen})'") : filter;
        }

        /// <summary>
        /// 角落位置：0 左上、1 右上、2 左下、3 右下
        /// </summary>
        private static string position(int corner, string right, string bottom, int margin)
        {
            // Corners 1 and 3 are on the right, so x counts back from the right edge; corners 2
            // and 3 are at the bottom, e.g. corner 3 with margin 10 gives
            // x=w-text_w-10:y=h-text_h-10.
            string x = corner % 2 == 1 ? right + "-" + margin : margin.ToString();
            string y = corner >= 2 ? bottom + "-" + margin : margin.ToString();
            return "x=" + x + ":y=" + y;
        }

        /// <summary>
        /// 滤镜参数与滤镜图两层转义
        /// </summary>
        private static string escape(string text)
        {
            // The first pass escapes backslash, quote and colon for the drawtext value, and the
            // second escapes backslash, quote, brackets, comma and semicolon for the graph, so a:b
            // becomes a\:b and then a\\:b; null becomes empty.
            text = Regex.Replace(text ?? "", @"[\\':]", @"\$0");
            return Regex.Replace(text, @"[\\'\[\],;]", @"\$0");
        }
    }
}
