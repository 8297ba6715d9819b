/*
 * Groups the four crop settings models (texts, audio, speed and thumbnail) into one object.
 */
using LiveVideoDownload.model;

namespace LiveVideoDownload.view.VideoCrop
{
    public class VideoCropConfigModel 
    {
        /// <summary>
        /// Builds every sub-model up front, so none of the four properties is null until a caller
        /// replaces it.
        /// </summary>
        public VideoCropConfigModel():base()
        {
            texts = new VideoCropTextsModel();
            this.audio = new VideoCropAudioItem();
            this.speed = new VideoCropVideoSpeedItem();
            this.thumb = new VideoCropThumbItem();
        }
        public VideoCropTextsModel texts { get; set; }

        public VideoCropAudioItem audio { get; set; }

        public VideoCropVideoSpeedItem speed { get; set; }

        public VideoCropThumbItem thumb { get; set; }
    }
}
