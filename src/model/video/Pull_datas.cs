/*
 * Declares no members, yet Stream_url still holds an instance as pull_datas.
 */
namespace LiveVideoDownload.model.video
{
    public class Pull_datas 
    {
		
	}
}
