/*
 * Describes one resolution level: its type, integer level, name, short name, a string
 * defaultSelect, and its own list of UrlsItem addresses.
 */
using System.Collections.Generic;
namespace LiveVideoDownload.model.video
{
    public class MultiResolutionPlayUrlsItem 
    {
		
		public string type
		{
			get;
		
			set;
		
		}
    
        public int level
		{
			get;
		
			set;
		
		}
    
        public string name
		{
			get;
		
			set;
		
		}
    
        public string shortName
		{
			get;
		
			set;
		
		}
    
        public string defaultSelect
		{
			get;
		
			set;
		
		}
    
        public List<UrlsItem> urls
		{
			get;
		
			set;
		
		}
		
	}
}
