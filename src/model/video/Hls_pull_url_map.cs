/*
 * Holds four URL strings keyed FULL_HD1, HD1, SD1 and SD2, matching the keys of Flv_pull_url.
 */
namespace LiveVideoDownload.model.video
{
    public class Hls_pull_url_map 
    {
		
		public string FULL_HD1
		{
			get;
		
			set;
		
		}
    
        public string HD1
		{
			get;
		
			set;
		
		}
    
        public string SD1
		{
			get;
		
			set;
		
		}
    
        public string SD2
		{
			get;
		
			set;
		
		}
		
	}
}
