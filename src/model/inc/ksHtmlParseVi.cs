using LiveVideoDownload.model.live.dl;

namespace LiveVideoDownload.model.inc
{
    /// <summary>
    /// 待解析的直播间页面：body 为 HTML，dt 为平台
    /// </summary>
    public class ksHtmlParseVi : BaseVi
    {
        public ksHtmlParseVi(string type, string html) : base(html, type)
        {
        }
    }
}
