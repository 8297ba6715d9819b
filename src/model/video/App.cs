/*
 * Top-level holder whose only member, initialState, leads down to RoomStore.
 */
namespace LiveVideoDownload.model.video
{
    public class App 
    {
		
		public InitialState initialState
		{
			get;
		
			set;
		
		}
		
	}
}
