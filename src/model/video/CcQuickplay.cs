/*
 * Wraps a single CcResolution, the root of the Cc resolution types.
 */
namespace LiveVideoDownload.model.video
{
    public class CcQuickplay 
    {
		
		public CcResolution resolution
		{
			get;
		
			set;
		
		}
		
	}
}
