/*
 * Holds one play URL with its quality and name strings; Json lists these.
 */
namespace LiveVideoDownload.model.video
{
    public class KuaiShouPlayUrlsItem 
    {
		
		public string quality
		{
			get;
		
			set;
		
		}
    
        public string url
		{
			get;
		
			set;
		
		}
    
        public string name
		{
			get;
		
			set;
		
		}
		
	}
}
