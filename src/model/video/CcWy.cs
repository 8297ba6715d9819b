/*
 * Holds a stream name, a long udp_groupid, and addrs kept as one string.
 */
namespace LiveVideoDownload.model.video
{
    public class CcWy 
    {
		
		public string stream_name
		{
			get;
		
			set;
		
		}
    
        public long udp_groupid
		{
			get;
		
			set;
		
		}
    
        public string addrs
		{
			get;
		
			set;
		
		}
		
	}
}
