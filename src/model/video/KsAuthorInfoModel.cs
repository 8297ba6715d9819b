/*
 * Nests three types so that data.playbackFeeds.list reaches a list of ListItem entries, each with
 * a caption, cover URL, creation time and product id. Any missing level is left null, so code
 * reading the list must check each step.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace LiveVideoDownload.model.video
{
    public class KsAuthorInfoModel 
    {
		
		public KsAuthorInfoModel.Data data
		{
			get;
		
			set;
		
		}

        public class ListItem 
        {
            
            public string caption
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
            /// createTime is a long, so values above the int limit of 2,147,483,647 still fit.
            /// </summary>
            public long createTime
            {
                get;
            
                set;
            
            }
        
            public string productId
            {
                get;
            
                set;
            
            }
            
        }
        public class PlaybackFeeds 
        {
            
            public List<ListItem> list
            {
                get;
            
                set;
            
            }
            
        }
        public class Data 
        {
            
            public PlaybackFeeds playbackFeeds
            {
                get;
            
                set;
            
            }
            
        }
    }

}
