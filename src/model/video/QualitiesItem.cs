/*
 * One entry of Options.qualities, with the same nine properties as Default_quality: names, codec,
 * a resolution string, and ints for level, bit rate, fps and disable.
 */
namespace LiveVideoDownload.model.video
{
    public class QualitiesItem 
    {
		
		public string name
		{
			get;
		
			set;
		
		}
    
        public string sdk_key
		{
			get;
		
			set;
		
		}
    
        public string v_codec
		{
			get;
		
			set;
		
		}
    
        public string resolution
		{
			get;
		
			set;
		
		}
    
        public int level
		{
			get;
		
			set;
		
		}
    
        public int v_bit_rate
		{
			get;
		
			set;
		
		}
    
        public string additional_content
		{
			get;
		
			set;
		
		}
    
        public int fps
		{
			get;
		
			set;
		
		}
    
        public int disable
		{
			get;
		
			set;
		
		}
		
	}
}
