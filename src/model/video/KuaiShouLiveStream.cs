/*
 * Pairs a type string with the Json payload of stream details.
 */
namespace LiveVideoDownload.model.video
{
    public class KuaiShouLiveStream 
    {
		
		public string type
		{
			get;
		
			set;
		
		}
    
        public Json json
		{
			get;
		
			set;
		
		}
		
	}
}
