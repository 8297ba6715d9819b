/*
 * Holds a Room, its roomId string, the Anchor account and a qrcode_url string.
 */
namespace LiveVideoDownload.model.video
{
    public class RoomInfo 
    {
		
		public Room room
		{
			get;
		
			set;
		
		}
    
        public string roomId
		{
			get;
		
			set;
		
		}
    
        public Anchor anchor
		{
			get;
		
			set;
		
		}
    
        public string qrcode_url
		{
			get;
		
			set;
		
		}
		
	}
}
