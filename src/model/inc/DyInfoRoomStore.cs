/*
 * Three nested classes model an app object whose initial state holds a room store carrying room
 * info and a live-status string.
 */
namespace LiveVideoDownload.model.inc
{
    public class DyInfoRoomStore
    {
        public LiveVideoDownload.model.video.RoomInfo roomInfo { get; set; }

        public string liveStatus { get; set; }
    }
    public class DyInfoInitialState
    {
        public DyInfoRoomStore roomStore { get; set; }
    }
    public class DyInfoApp
    {
        public DyInfoInitialState initialState { get; set; }
    }
}
