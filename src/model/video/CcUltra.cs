/*
 * Pairs an integer vbr with a CcCdn, like CcHigh and CcStandard.
 */
namespace LiveVideoDownload.model.video
{
    public class CcUltra 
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
