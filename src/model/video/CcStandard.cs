/*
 * Pairs an integer vbr with a CcCdn, like the other three resolution entries.
 */
namespace LiveVideoDownload.model.video
{
    public class CcStandard 
    {
		
		public int vbr
		{
			get;
		
			set;
		
		}
    
        public CcCdn cdn
		{
			get;
		
			set;
		
		}
		
	}
}
