/*
 * Holds two string properties, ks and ali, and no logic.
 */
namespace LiveVideoDownload.model.video
{
    public class CcCdn 
    {
		
		public string ks
		{
			get;
		
			set;
		
		}
    
        public string ali
		{
			get;
		
			set;
		
		}
		
	}
}
