/*
 * Holds an integer result, a LiveStream, and currentWatching, kept as a string rather than a
 * number.
 */
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace LiveVideoDownload.model.video
{
    public class KuaiShouInfoModel 
    {
		
		public int result
		{
			get;
		
			set;
		
		}
    
        public LiveStream liveStream
		{
			get;
		
			set;
		
		}
    
        public string currentWatching
		{
			get;
		
			set;
		
		}
		
	}
}
