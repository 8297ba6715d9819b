/*
 * Wraps one KuaiShouLiveStream under the name liveStream.
 */
namespace LiveVideoDownload.model.video
{
    public class KuaiShouLive 
    {
		
		public KuaiShouLiveStream liveStream
		{
			get;
		
			set;
		
		}
		
	}
}
