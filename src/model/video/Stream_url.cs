/*
 * Collects a room's pull address forms: Flv_pull_url and Hls_pull_url_map keyed by quality, a
 * single hls_pull_url, and a default_resolution name. It also holds the orientation,
 * Live_core_sdk_data options, Extra settings and the empty Pull_datas.
 */
namespace LiveVideoDownload.model.video
{
    public class Stream_url 
    {
		
		public Flv_pull_url flv_pull_url
		{
			get;
		
			set;
		
		}
    
        public string default_resolution
		{
			get;
		
			set;
		
		}
    
        public Hls_pull_url_map hls_pull_url_map
		{
			get;
		
			set;
		
		}
    
        public string hls_pull_url
		{
			get;
		
			set;
		
		}
    
        public int stream_orientation
		{
			get;
		
			set;
		
		}
    
        public Live_core_sdk_data live_core_sdk_data
		{
			get;
		
			set;
		
		}
    
        public Extra extra
		{
			get;
		
			set;
		
		}
    
        public Pull_datas pull_datas
		{
			get;
		
			set;
		
		}
		
	}
}
