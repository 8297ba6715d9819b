/*
 * Holds a user's ids, avatar, name, description and sex, plus living and watchingCount, which are
 * strings here rather than bool and int.
 */
namespace LiveVideoDownload.model.video
{
    public class KuaiShouUser 
    {
		
		public string id
		{
			get;
			set;
		}
    
        public string principalId
		{
			get;
			set;
		}
    
        public string eid
		{
			get;
			set;
		}
    
        public string avatar
		{
			get;
			set;
		}
    
        public string name
		{
			get;
			set;
		}
    
        public string description
		{
			get;
			set;
		}
    
        public string sex
		{
			get;
			set;
		}
    
        public string living
		{
			get;
			set;
		}
    
        public string watchingCount
		{
			get;
			set;
		}
		
	}
}
