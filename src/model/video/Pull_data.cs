/*
 * Wraps only Options, which holds the default quality plus the quality list.
 */
namespace LiveVideoDownload.model.video
{
    public class Pull_data 
    {
		
		public Options options
		{
			get;
		
			set;
		
		}
		
	}
}
