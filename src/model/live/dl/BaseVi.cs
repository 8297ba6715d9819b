/*
 * Keeps the body and dt strings given to the constructor, plus a static helper that
 * gzip-compresses a whole byte array in memory.
 */
using LiveVideoDownload.model.inc;
using LiveVideoDownload.utils;

namespace LiveVideoDownload.model.live.dl
{
    public class BaseVi
    {

        public BaseVi(string body1, string dt)
        {
            this.body = body1;
            this.dt = dt;
        }

        public string body { get; set; }

        public string dt { get; set; }

        public static byte[] CompressBytes(byte[] bytes)
        {
            using (var msi = new System.IO.MemoryStream())
            {
                using (var msze = new System.IO.Compression.GZipStream(msi, System.IO.Compression.CompressionMode.Compress))
                    msze.Write(bytes, 0, bytes.Length);
                // The inner using has already disposed the gzip stream, which writes its trailer
                // into msi; ToArray still works on a disposed MemoryStream.
                return msi.ToArray();
            }
        }
    }
}
