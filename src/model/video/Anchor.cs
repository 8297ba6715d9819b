/*
 * Holds an account's ids, nickname, avatar URL list and follow info; both ids stay strings rather
 * than numbers.
 */
namespace LiveVideoDownload.model.video
{
    public class Anchor 
    {
		
		public string id_str
		{
			get;
		
			set;
		
		}
    
        public string sec_uid
		{
			get;
		
			set;
		
		}
    
        public string nickname
		{
			get;
		
			set;
		
		}
    
        public Avatar_thumb avatar_thumb
		{
			get;
		
			set;
		
		}
    
        public Follow_info follow_info
		{
			get;
		
			set;
		
		}
		
	}
}
