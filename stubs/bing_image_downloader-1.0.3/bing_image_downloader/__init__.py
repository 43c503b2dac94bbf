# Stand-in for the PyPI package bing-image-downloader 1.0.3 (not reachable here).
