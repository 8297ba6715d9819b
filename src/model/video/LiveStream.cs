/*
 * Holds one broadcast's details: type codes, hlsPlayUrl, a flat playUrls list and a
 * multiResolutionPlayUrls list of levels. It also carries the caption, ids, cover data, a living
 * flag, the User and the start time.
 */
using System.Collections.Generic;
namespace LiveVideoDownload.model.video
{
    public class LiveStream 
    {
		
		public int type
		{
			get;
		
			set;
		
		}
    
        public int streamType
		{
			get;
		
			set;
		
		}
    
        /// <summary>
        /// fromPc is a string, not a bool.
        /// </summary>
        public string fromPc
		{
			get;
		
			set;
		
		}
    
        public string hlsPlayUrl
		{
			get;
		
			set;
		
		}
    
        public List<PlayUrlsItem> playUrls
		{
			get;
		
			set;
		
		}
    
        /// <summary>
        /// Each MultiResolutionPlayUrlsItem carries its own urls list, so URLs can come flat
        /// through playUrls or grouped per level through this list.
        /// </summary>
        public List<MultiResolutionPlayUrlsItem> multiResolutionPlayUrls
		{
			get;
		
			set;
		
		}
    
        public string caption
		{
			get;
		
			set;
		
		}
    
        public string liveStreamId
		{
			get;
		
			set;
		
		}
    
        public string originCoverUrl
		{
			get;
		
			set;
		
		}
    
        public bool living
		{
			get;
		
			set;
		
		}
    
        public int coverHeight
		{
			get;
		
			set;
		
		}
    
        public int coverWidth
		{
			get;
		
			set;
		
		}
    
        public User user
		{
			get;
		
			set;
		
		}
    
        public string coverUrl
		{
			get;
		
			set;
		
		}
    
        /// <summary>
        /// startTime is a long, so values beyond the int range fit.
        /// </summary>
        public long startTime
		{
			get;
		
			set;
		
		}
    
        public string exp_tag
		{
			get;
		
			set;
		
		}
    
        public string serverExpTag
		{
			get;
		
			set;
		
		}
    
        public string userEid
		{
			get;
		
			set;
		
		}
		
	}
}
