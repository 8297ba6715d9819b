/*
 * Pairs the default_quality entry with a list of QualitiesItem alternatives.
 */
using System.Collections.Generic;
namespace LiveVideoDownload.model.video
{
    public class Options 
    {
		
		public Default_quality default_quality
		{
			get;
		
			set;
		
		}
    
        public List<QualitiesItem> qualities
		{
			get;
		
			set;
		
		}
		
	}
}
