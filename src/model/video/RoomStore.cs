/*
 * Pairs roomInfo with liveStatus, which is a string, not an int.
 */
namespace LiveVideoDownload.model.video
{
    public class RoomStore 
    {
		
		public RoomInfo roomInfo
		{
			get;
		
			set;
		
		}
    
        public string liveStatus
		{
			get;
		
			set;
		
		}
		
	}
}
