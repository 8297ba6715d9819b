/*
 * Checks the video crop code against real ffmpeg output. Each test works in its own temporary
 * folder, where it builds short synthetic clips and info files and then runs the crop, review or
 * window-model code. Results are judged by measured duration or by MD5 hashes of each decoded
 * stream. Tool runs an ffmpeg or ffprobe binary from the configured "ffmpeg" folder and returns
 * its trimmed standard output, which the other helpers parse.
 */
using LiveVideoDownload.model;
using LiveVideoDownload.view.VideoCrop;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace LiveVideoDownload.Tests
{
    public class VideoCropTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lvd-crop-" + Path.GetRandomFileName());

        public VideoCropTests()
        {
            Directory.CreateDirectory(folder);
        }

        private static string Tool(string tool, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(Path.Combine(Setting.getConfig("ffmpeg"), tool), "-v error " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            using (Process process = Process.Start(info))
            {
                // Standard output is read to the end before waiting, so a full pipe cannot stall
                // the child process.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output.Trim();
            }
        }

        private string Clip(string name, int seconds)
        {
            string file = Path.Combine(folder, name);
            // Makes a 160x120, 10 fps test pattern plus a sine tone, so the file has both a video
            // and an audio stream for Md5. The -y flag overwrites an earlier file.
            Tool("ffmpeg", $"-y -f lavfi -i testsrc=duration={seconds}:size=160x120:rate=10 -f lavfi -i sine=duration={seconds} -shortest \"{file}\"");
            return file;
        }

        private static double Duration(string file)
        {
            // csv=p=0 prints the bare number of seconds, and the invariant culture reads its
            // decimal point whatever the locale.
            return double.Parse(Tool("ffprobe", $"-show_entries format=duration -of csv=p=0 \"{file}\""), CultureInfo.InvariantCulture);
        }

        private static string Md5(string file, string stream)
        {
            // Prints an MD5 of the decoded frames of one stream ("v" or "a"), so files are
            // compared by content.
            return Tool("ffmpeg", $"-i \"{file}\" -map 0:{stream} -f md5 -");
        }

        private static void WriteInfo(string file, int timeLimit, int records)
        {
            // Each record holds an index, a clock time 27+sec seconds past 19:28 and an online
            // figure of 100+sec. With 7 records the rows run from 0/19:28:27/100 to
            // 6/19:28:33/106.
            string[] lines = Enumerable.Range(0, records).Select(sec => $"{sec}\t2022-11-15 19:28:{27 + sec}\t{100 + sec}").ToArray();
            // Five header lines come first; the fifth is the timeLimit that sets how many records
            // one segment holds.
            File.WriteAllLines(file, new[] { "LiveVideoDownload", "record", "info", "2022-11-15-19-28-27", timeLimit.ToString() }.Concat(lines));
        }

        [Fact]
        public void RecordDataTakesOneSegmentCountedFromItsStart()
        {
            string info = Path.Combine(folder, "2022-11-15-19-28-27.info.txt");
            WriteInfo(info, 3, 7);

            VideoCropRecordData data = new VideoCropRecordData(info, 1);

            Assert.Equal("2022-11-15-19-28-27", data.WriteDate);
            // With timeLimit 3, segment 1 starts at record 3, so online values 103 to 105 come
            // back while sec restarts at 0.
            Assert.Equal(new[] { "0 103", "1 104", "2 105" }, data.Datas.Select(d => d.sec + " " + d.online));
            Assert.Equal(3, data.Count);
            // A missing info file yields no records rather than an exception.
            Assert.Empty(new VideoCropRecordData(Path.Combine(folder, "missing.info.txt"), 1).Datas);
        }

        [Fact]
        public void ReviewKeepsTheFirstTenSeconds()
        {
            string review = Path.Combine(folder, "copy.review.original.mp4");
            new LiveSaveClass().ConvertVideoReview(Clip("long.mp4", 12), review);
            Assert.InRange(Duration(review), 9.5, 10.5);
        }

        [Fact]
        public void CropWithSpeedTwoHalvesTheLength()
        {
            LiveSaveCrop crop = new LiveSaveCrop(true);
            crop.Config.speed.Status = true;
            crop.Config.speed.Speed = 2;
            string target = Path.Combine(folder, "fast.mp4");

            Assert.True(crop.cropVideo(Clip("source.mp4", 4), target));
            Assert.InRange(Duration(target), 1.8, 2.3);
        }

        [Fact]
        public void CropWritesTheTargetAndOverlaysChangeItButNotItsLength()
        {
            string source = Clip("source.mp4", 3);
            string plain = Path.Combine(folder, "plain.mp4");
            string thumb = Path.Combine(folder, "thumb.png");
            Tool("ffmpeg", $"-f lavfi -i color=red:size=32x32 -frames:v 1 \"{thumb}\"");
            // The crop with the default config is the baseline that the overlaid output is hashed
            // against.
            Assert.True(new LiveSaveCrop(true).cropVideo(source, plain));

            LiveSaveCrop crop = new LiveSaveCrop(true);
            crop.Config.texts.Online.Status = true;
            crop.Config.texts.Custom.Status = true;
            // Colons, comma, apostrophe, brackets, semicolon and percent are special in ffmpeg
            // filter arguments, so this text checks that the crop still succeeds with them.
            crop.Config.texts.Custom.Text = "time: 19:28, it's [live]; 100%";
            crop.Config.audio.Status = true;
            crop.Config.audio.Volume = 0.5;
            crop.Config.audio.Tone = 2;
            crop.Config.thumb.Status = true;
            crop.Config.thumb.Thumb = thumb;
            crop.Config.thumb.Location = "右下";
            string target = Path.Combine(folder, "target.mp4");

            Assert.True(crop.cropVideo(source, target));
            Assert.InRange(Duration(target), Duration(source) - 0.2, Duration(source) + 0.2);
            // Different hashes in both streams show that the overlays changed the picture and the
            // volume and tone changed the sound.
            Assert.NotEqual(Md5(plain, "v"), Md5(target, "v"));
            Assert.NotEqual(Md5(plain, "a"), Md5(target, "a"));
        }

        [Fact]
        public void CropOfAMissingSourceFails()
        {
            Assert.False(new LiveSaveCrop(true).cropVideo(Path.Combine(folder, "missing.mp4"), Path.Combine(folder, "out.mp4")));
        }

        [Fact]
        public void RecordConstructorCropsTheSegmentIntoTheCropFolder()
        {
            string id = "rec" + Path.GetRandomFileName();
            VideoCropConfigModel config = new VideoCropConfigModel();
            config.texts.Online.Status = true;
            string configFolder = Path.Combine(Setting.getConfig("data"), "config");
            Directory.CreateDirectory(configFolder);
            // The settings are saved under data/config, named after the id passed to the
            // constructor below, with the online text switched on.
            File.WriteAllText(Path.Combine(configFolder, id + ".crop.config.json"), JsonConvert.SerializeObject(config));
            string crop = Path.Combine(folder, "crop");
            Directory.CreateDirectory(crop);
            WriteInfo(Path.Combine(crop, "2022-11-15-19-28-27.info.txt"), 2, 4);
            Clip("2022-11-15-19-28-27_1.mp4", 2);

            new LiveSaveCrop(Path.Combine(crop, "2022-11-15-19-28-27.info.txt"), 1, id, 0);

            // The clip is 2 seconds long and timeLimit is 2, so a video of about that length
            // should be at this path after the constructor runs.
            Assert.InRange(Duration(Path.Combine(crop, "2022-11-15-19-28-27_1.mp4")), 1.8, 2.2);
        }

        [Fact]
        public void WindowModelLoadsAndDeletesSettings()
        {
            DataItem item = new DataItem() { id = "win" + Path.GetRandomFileName() };
            string data = Setting.getConfig("data");
            string loaded = Path.Combine(data, "config\\" + item.id + ".crop.config.json");
            // The two paths differ only in how the separator is written. Writing the config to
            // both means a file exists whichever spelling the model uses; on Windows they are the
            // same file.
            string deleted = Path.Combine(Path.Combine(data, "config"), item.id + ".crop.config.json");
            Directory.CreateDirectory(Path.GetDirectoryName(deleted));
            VideoCropConfigModel config = new VideoCropConfigModel();
            config.speed.Speed = 1.5;
            foreach (string file in new[] { loaded, deleted })
            {
                File.WriteAllText(file, JsonConvert.SerializeObject(config));
            }

            VideoCropWindowModel model = new VideoCropWindowModel(ref item);
            Assert.Equal(1.5, model.SpeedModel.Speed);

            VideoCropWindowModel.DelConfigCommand.Execute(null);
            Assert.False(File.Exists(deleted));
        }

        [Fact]
        public void ReviewCarriesTheChosenThumb()
        {
            DataItem item = new DataItem() { id = "new" + Path.GetRandomFileName() };
            VideoCropWindowModel model = new VideoCropWindowModel(ref item);
            VideoCropConfigModel reviewed = null;
            ManualResetEventSlim raised = new ManualResetEventSlim();
            model.CommandFormVideoCropReviewWindow += (sender, dt) => { reviewed = (VideoCropConfigModel)dt.obj; raised.Set(); };
            // This path is never created; only the string carried into the review config is
            // compared.
            model.ThumbModel.Thumb = "/tmp/avatar.png";

            VideoCropWindowModel.ReviewCommand.Execute(null);

            // Wait returns false after five seconds if the event never fires, so the test fails
            // instead of hanging.
            Assert.True(raised.Wait(5000));
            Assert.Equal("/tmp/avatar.png", reviewed.thumb.Thumb);
        }
    }
}
