using System.Windows;
using System.Windows.Controls;

namespace BingDownloaderInterface
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // Content is set after InitializeComponent, so the XAML Grid is replaced by the
            // download page.
            InitializeComponent();

            //creates the download page and places it in the window
            this.Content = new DownloadPage();
        }


        /// <summary>
        /// This replaces the whole window content with an InfoPage. The current DownloadPage
        /// instance is dropped.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Content = new InfoPage();
        }
    }
}
