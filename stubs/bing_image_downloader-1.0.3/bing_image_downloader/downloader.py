# Stand-in for bing_image_downloader.downloader of the PyPI package bing-image-downloader 1.0.3
# (not reachable here), written from BingDownloader.py's call. BING_URL sets the search's base address.
import os
import re
import urllib.parse
import urllib.request

BING_URL = os.environ.get("BING_URL", "https://www.bing.com")
HEADERS = {"User-Agent": "Mozilla/5.0"}


def fetch(url):
    request = urllib.request.Request(url, headers=HEADERS)
    with urllib.request.urlopen(request, timeout=60) as response:
        return response.read()


def download(query, limit, output_dir):
    folder = os.path.join(output_dir, query)
    os.makedirs(folder, exist_ok=True)
    seen = set()
    count = 0
    while count < limit:
        # each results page carries the image addresses as murl&quot;:&quot;<address>&quot;
        params = urllib.parse.urlencode({"q": query, "first": len(seen), "count": limit - count})
        page = fetch(BING_URL + "/images/async?" + params).decode("utf-8", "replace")
        links = [link for link in re.findall(r"murl&quot;:&quot;(.*?)&quot;", page) if link not in seen]
        if not links:
            break
        for link in links:
            seen.add(link)
            extension = os.path.splitext(urllib.parse.urlparse(link).path)[1] or ".jpg"
            path = os.path.join(folder, "Image_%d%s" % (count + 1, extension))
            try:
                data = fetch(link)
            except Exception as error:
                print("[!] Issue getting: %s (%s)" % (link, error))
                continue
            with open(path, "wb") as f:
                f.write(data)
            count += 1
            print("[%%] Downloaded image #%d from %s" % (count, link))
            if count >= limit:
                break
    print("[%%] Done. Downloaded %d images." % count)
