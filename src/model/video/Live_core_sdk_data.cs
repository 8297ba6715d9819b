/*
 * Wraps Pull_data, which leads to Options and its quality list.
 */
namespace LiveVideoDownload.model.video
{
    public class Live_core_sdk_data 
    {
		
		public Pull_data pull_data
		{
			get;
		
			set;
		
		}
		
	}
}
