/*
 * Wraps GraphqlServerClient, which carries the KuaiShouUser and KuaiShouLive records.
 */
namespace LiveVideoDownload.model.video
{
    public class Clients 
    {
		
		public GraphqlServerClient graphqlServerClient
		{
			get;
		
			set;
		
		}
		
	}
}
