/*
 * Holds only a list of URL strings, null until assigned.
 */
using System.Collections.Generic;
namespace LiveVideoDownload.model.video
{
    public class Avatar_thumb 
    {
		
		public List<string> url_list
		{
			get;
		
			set;
		
		}
		
	}
}
