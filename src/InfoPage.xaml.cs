/*
 * Code-behind for an info page whose button replaces the page's own content with a new
 * DownloadPage.
 */
using System.Windows;
using System.Windows.Controls;

namespace BingDownloaderInterface
{
    /// <summary>
    /// Interaction logic for InfoPage.xaml
    /// </summary>
    public partial class InfoPage : Page
    {
        public InfoPage()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // This sets the Content of this page, not the window, so the DownloadPage is shown
            // inside this page.
            Content = new DownloadPage();
        }
    }
}
