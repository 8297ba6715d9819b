/*
 * Pairs an integer vbr with a CcCdn, the same shape as CcHigh.
 */
namespace LiveVideoDownload.model.video
{
    public class CcBlueray 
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
