/*
 * Holds only roomStore, the step between App and RoomInfo.
 */
namespace LiveVideoDownload.model.video
{
    public class InitialState 
    {
		
		public RoomStore roomStore
		{
			get;
		
			set;
		
		}
		
	}
}
