/*
 * Groups four entries, high, ultra, standard and blueray, each an integer vbr with a CcCdn; unset
 * entries stay null.
 */
namespace LiveVideoDownload.model.video
{
    public class CcResolution 
    {
		
		public CcHigh high
		{
			get;
		
			set;
		
		}
    
        public CcUltra ultra
		{
			get;
		
			set;
		
		}
    
        public CcStandard standard
		{
			get;
		
			set;
		
		}
    
        public CcBlueray blueray
		{
			get;
		
			set;
		
		}
		
	}
}
