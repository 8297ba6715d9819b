/*
 * Holds one stream's id, caption, cover URLs and a list of KuaiShouPlayUrlsItem entries;
 * KuaiShouLiveStream carries it as json.
 */
using System.Collections.Generic;
namespace LiveVideoDownload.model.video
{
    public class Json 
    {
		
		public string liveStreamId
		{
			get;
		
			set;
		
		}
    
        public string caption
		{
			get;
		
			set;
		
		}
    
        public List<KuaiShouPlayUrlsItem> playUrls
		{
			get;
		
			set;
		
		}
    
        public string coverUrl
		{
			get;
		
			set;
		
		}
    
        public string rtCoverUrl
		{
			get;
		
			set;
		
		}
		
	}
}
