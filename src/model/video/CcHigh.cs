/*
 * Same shape as CcStandard, CcUltra and CcBlueray: an integer vbr plus a CcCdn.
 */
namespace LiveVideoDownload.model.video
{
    public class CcHigh 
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
