import sys

from bing_image_downloader import downloader

# started by DownloadBot.Download as: BingDownloader.py <query> <amount>
query = sys.argv[1]
amount = int(sys.argv[2])

# the images land in dataset/bing/<query>/
downloader.download(query, limit=amount, output_dir="dataset/bing")
