# Stand-in for the setup.py of the PyPI package bing-image-downloader 1.0.3 (not reachable here).
from setuptools import setup

setup(
    name="bing_image_downloader",
    version="1.0.3",
    packages=["bing_image_downloader"],
)
