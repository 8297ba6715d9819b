/*
 * Trial data: a trial string, its level and the user id.
 */
namespace LiveVideoDownload.model.live.dl.vo
{
    public class GetTrialVo
    {
        public string trial { get; set; }

        public int trialLevel { get; set; }

        public int userId { get; set; }
    }
}
