using System.Windows;

namespace LiveVideoDownload
{
    public partial class App : Application
    {
    }
}
