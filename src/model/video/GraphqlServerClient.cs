/*
 * Pairs a KuaiShouUser property, User, with a KuaiShouLive property, live.
 */
namespace LiveVideoDownload.model.video
{
    public class GraphqlServerClient 
    {
		
		public KuaiShouUser User
		{
			get;
		
			set;
		
		}
    
        public KuaiShouLive live
		{
			get;
		
			set;
		
		}
		
	}
}
