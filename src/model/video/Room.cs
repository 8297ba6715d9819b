/*
 * Holds one room's id, integer status and its string form, title, user_count_str, cover,
 * Stream_url, Owner, live_room_mode and Stats; RoomInfo carries it as room.
 */
namespace LiveVideoDownload.model.video
{
    public class Room 
    {
		
		public string id_str
		{
			get;
		
			set;
		
		}
    
        public int status
		{
			get;
		
			set;
		
		}
    
        public string status_str
		{
			get;
		
			set;
		
		}
    
        public string title
		{
			get;
		
			set;
		
		}
    
        public string user_count_str
		{
			get;
		
			set;
		
		}
    
        public Cover cover
		{
			get;
		
			set;
		
		}
    
        public Stream_url stream_url
		{
			get;
		
			set;
		
		}
    
        public Owner owner
		{
			get;
		
			set;
		
		}
    
        public int live_room_mode
		{
			get;
		
			set;
		
		}
    
        public Stats stats
		{
			get;
		
			set;
		
		}
		
	}
}
