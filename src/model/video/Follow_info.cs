/*
 * Holds a follow status both as an int and as a string.
 */
namespace LiveVideoDownload.model.video
{
    public class Follow_info 
    {
		
		public int follow_status
		{
			get;
		
			set;
		
		}
    
        public string follow_status_str
		{
			get;
		
			set;
		
		}
		
	}
}
