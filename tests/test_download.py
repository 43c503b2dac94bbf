import os
import subprocess
import sys
import tempfile
import unittest

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
STUBS = os.path.join(ROOT, "stubs")


class DownloadTest(unittest.TestCase):
    def test_download_saves_amount_images_of_query(self):
        # the Bing stand-in on a free port, the module stand-in on PYTHONPATH
        server = subprocess.Popen([sys.executable, os.path.join(STUBS, "bing_server.py"), "0"],
                                  stdout=subprocess.PIPE, text=True)
        self.addCleanup(server.wait)
        self.addCleanup(server.kill)
        self.addCleanup(server.stdout.close)
        port = server.stdout.readline().strip()
        env = dict(os.environ, BING_URL="http://127.0.0.1:" + port,
                   PYTHONPATH=os.path.join(STUBS, "bing_image_downloader-1.0.3"))

        # started as DownloadBot.Download starts it: <python> <script> <query> <amount>
        with tempfile.TemporaryDirectory() as work:
            subprocess.run([sys.executable, os.path.join(ROOT, "BingDownloader.py"), "red apple", "2"],
                           cwd=work, env=env, check=True, capture_output=True, timeout=60)
            folder = os.path.join(work, "dataset", "bing", "red apple")
            files = [f for f in os.listdir(folder) if os.path.isfile(os.path.join(folder, f))]
            self.assertEqual(len(files), 2)


if __name__ == "__main__":
    unittest.main()
