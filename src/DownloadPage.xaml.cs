using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace BingDownloaderInterface
{
    /// <summary>
    /// Interaction logic for DownloadPage.xaml
    /// </summary>
    public partial class DownloadPage : Page
    {
        public DownloadPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The amount is validated before the query. A non-number stops here even when the query is
        /// empty. Zero and negative values pass through unchanged.
        /// </summary>
        private void DownloadButton_Click(object sender, RoutedEventArgs e)
        {
            int amount = 1; // Default amount

            string query = QueryText.Text; // Gets the query

            // Try to parse the Amount, if it fails to parse tell the user to enter a whole number
            int results;
            if(Int32.TryParse(AmountText.Text, out results))
            {
                amount = results;
            }
            else
            {
                MessageBox.Show("Please enter a whole number for the amount.", "Error");
                return;
            }

            // If there is no Query than tell the user to enter some text into it
            if (string.IsNullOrWhiteSpace(QueryText.Text))
            {
                MessageBox.Show("Please enter something into the query.", "Error");
            }
            else
            {
                // Disables and enables the download button when the download process starts/ends
                DownloadButton.IsEnabled = false;
                // The whitespace check above uses QueryText.Text, but the value read earlier is
                // what is sent. Both come from the same box.
                DownloadBot.Download(query, amount);
                DownloadButton.IsEnabled = true;
            }
        }

        // Just shows a message to the user
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Welcome to the Bing Downloader!\n\nWhen you start the download the program will freeze, THIS IS NORMAL!" 
                + "\nA popup will appear after the download is done.\n\nThis program requires python 3.8 and the file location for your python\n\n" +
                "Example C:\\Users\\user\\AppData\\Local\\Programs\\Python\\Python38\\python.exe\n\nThis program uses a module called bing_image_downloader made by Alex Morgan." +
                "\n\nAll downloads will be in the folder dataset/bing folder\nPlease make sure you have the module installed by clicking the install module button!" +
                "\n\nPlease do not move any of the files around, the code depends on the files being in specific locations because I am not that advanced at programming yet, so if you would like to move around the .exe, please make a shortcut.", "Info");
        }

        // This handles the button for the PythonPath
        private void PythonPathButton_Click(object sender, RoutedEventArgs e)
        {
            // Overwrites the file with a single line. An empty box saves an empty path, which
            // Download then reports as invalid.
            SavePath(PythonPathText.Text);
            PythonPathText.Clear();

            //Tells the user the path is set
            MessageBox.Show("Python path set!", "Path Setter");
        }

        // This method saves the PythonPath
        private void SavePath(string path)
        {
            // This path must match the one built in DownloadBot.GetPath, or the saved path is
            // never read.
            var pathToTxt = Path.GetFullPath(@"..\") + @"Documents\PythonPath.txt";
            File.WriteAllLines(pathToTxt, new String[] { path });
        }

        // This button handles starting the install proccess for the downloader
        private void ModuleButton_Click(object sender, RoutedEventArgs e)
        {
            DownloadBot.InstallModule();
        }
    }
}
