/*
 * Root holder whose clients property leads to GraphqlServerClient's user and live data.
 */
namespace LiveVideoDownload.model.video
{
    public class KuaiShouInfoBrowserModel 
    {
		
		public Clients clients
		{
			get;
		
			set;
		
		}
		
	}
}
