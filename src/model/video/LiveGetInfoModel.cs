/*
 * Holds a list of LiveGetInfoModelStreamsItem, one entry per stream.
 */
using System.Collections.Generic;
namespace LiveVideoDownload.model.video
{
    public class LiveGetInfoModel 
    {
		
		public List<LiveGetInfoModelStreamsItem> streams
		{
			get;
		
			set;
		
		}
		
	}
}
