/*
 * Holds a list of cover image URL strings, the same shape as Avatar_thumb.
 */
using System.Collections.Generic;
namespace LiveVideoDownload.model.video
{
    public class Cover 
    {
		
		public List<string> url_list
		{
			get;
		
			set;
		
		}
		
	}
}
