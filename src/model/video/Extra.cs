/*
 * Holds integer encoding figures such as size, fps, bitrate bounds, gop_sec and profiles, while
 * the enable-style switches are strings.
 */
namespace LiveVideoDownload.model.video
{
    public class Extra 
    {
		
		public int height
		{
			get;
		
			set;
		
		}
    
        public int width
		{
			get;
		
			set;
		
		}
    
        public int fps
		{
			get;
		
			set;
		
		}
    
        /// <summary>
        /// max_bitrate, min_bitrate and default_bitrate are three separate ints; nothing in this
        /// type checks that the default lies between the bounds.
        /// </summary>
        public int max_bitrate
		{
			get;
		
			set;
		
		}
    
        public int min_bitrate
		{
			get;
		
			set;
		
		}
    
        public int default_bitrate
		{
			get;
		
			set;
		
		}
    
        public int bitrate_adapt_strategy
		{
			get;
		
			set;
		
		}
    
        public int anchor_interact_profile
		{
			get;
		
			set;
		
		}
    
        public int audience_interact_profile
		{
			get;
		
			set;
		
		}
    
        /// <summary>
        /// hardware_encode, h265_enable, bframe_enable, roi, sw_roi and bytevc1_enable are strings,
        /// so any true or false value arrives as text rather than as a bool.
        /// </summary>
        public string hardware_encode
		{
			get;
		
			set;
		
		}
    
        public int video_profile
		{
			get;
		
			set;
		
		}
    
        public string h265_enable
		{
			get;
		
			set;
		
		}
    
        public int gop_sec
		{
			get;
		
			set;
		
		}
    
        public string bframe_enable
		{
			get;
		
			set;
		
		}
    
        public string roi
		{
			get;
		
			set;
		
		}
    
        public string sw_roi
		{
			get;
		
			set;
		
		}
    
        public string bytevc1_enable
		{
			get;
		
			set;
		
		}
		
	}
}
