/*
 * Token data holding user id, expiry text, avatar and trial level; the two-argument constructor
 * sets only trial level and expiry.
 */
namespace LiveVideoDownload.model.live.dl.vo
{
    public class GetTokenVo
    {
        public GetTokenVo() { }

        public GetTokenVo(int trialLevel, string expired)
        {
            this.trialLevel = trialLevel;
            this.expired = expired;
        }

        public int userId { get; set; }

        public string expired { get; set; }

        public string avater { get; set; }

        public int trialLevel { get; set; }
    }
}
