/*
 * Holds one stream's sample_rate as a string; channels, width and height as ints; the channel
 * layout and codec long name; and a double duration. Fields that a given entry lacks keep 0 or
 * null.
 */
namespace LiveVideoDownload.model.video
{
    public class LiveGetInfoModelStreamsItem 
    {
		
		public string sample_rate
		{
			get;
		
			set;
		
		}
    
        public int channels
		{
			get;
		
			set;
		
		}
    
        public string channel_layout
		{
			get;
		
			set;
		
		}
    
        public string codec_long_name
		{
			get;
		
			set;
		
		}
    
        public int width
		{
			get;
		
			set;
		
		}
    
        public int height
		{
			get;
		
			set;
		
		}
    
        public double duration
		{
			get;
		
			set;
		
		}
		
	}
}
