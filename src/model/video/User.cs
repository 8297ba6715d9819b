/*
 * Holds a user's profile for LiveStream; most fields, even verified, following and isFavorited,
 * are strings.
 */
namespace LiveVideoDownload.model.video
{
    public class User 
    {
		
		public string verified
		{
			get;
		
			set;
		
		}
    
        public string following
		{
			get;
		
			set;
		
		}
    
        public string visitorBeFollowed
		{
			get;
		
			set;
		
		}
    
        public string headurl
		{
			get;
		
			set;
		
		}
    
        public string user_text
		{
			get;
		
			set;
		
		}
    
        public string isFavorited
		{
			get;
		
			set;
		
		}
    
        public string user_sex
		{
			get;
		
			set;
		
		}
    
        /// <summary>
        /// user_id is a long, so ids above the int limit of 2,147,483,647 still fit.
        /// </summary>
        public long user_id
		{
			get;
		
			set;
		
		}
    
        public string user_name
		{
			get;
		
			set;
		
		}
		
	}
}
