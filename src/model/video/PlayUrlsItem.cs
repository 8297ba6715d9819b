/*
 * Holds one play address with cdn names and cdnIp; ipValidTime is a string, and UrlsItem has
 * exactly these six properties.
 */
namespace LiveVideoDownload.model.video
{
    public class PlayUrlsItem 
    {
		
		public string freeTrafficCdn
		{
			get;
		
			set;
		
		}
    
        public string cdn
		{
			get;
		
			set;
		
		}
    
        public string pushCdn
		{
			get;
		
			set;
		
		}
    
        public string url
		{
			get;
		
			set;
		
		}
    
        public string cdnIp
		{
			get;
		
			set;
		
		}
    
        public string ipValidTime
		{
			get;
		
			set;
		
		}
		
	}
}
