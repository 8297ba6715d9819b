/*
 * Holds room figures mostly as strings, such as total_user_str and user_count_str; only like_count
 * is an int.
 */
namespace LiveVideoDownload.model.video
{
    public class Stats 
    {
		
		public string total_user_desp
		{
			get;
		
			set;
		
		}
    
        public int like_count
		{
			get;
		
			set;
		
		}
    
        public string total_user_str
		{
			get;
		
			set;
		
		}
    
        public string user_count_str
		{
			get;
		
			set;
		
		}
		
	}
}
