# Stand-in for Bing's image search (not reachable here): serves on 127.0.0.1 a results page of
# the images/async form whose image addresses point back at this server, and those images.
# Usage: python3 bing_server.py <port>   (0 takes a free port; the one taken is printed)
import sys
import urllib.parse
from http.server import BaseHTTPRequestHandler, HTTPServer


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urllib.parse.urlparse(self.path)
        if url.path == "/images/async":
            params = urllib.parse.parse_qs(url.query)
            first = int(params.get("first", ["0"])[0])
            count = int(params.get("count", ["35"])[0])
            base = "http://127.0.0.1:%d" % self.server.server_port
            items = ['<a m="{murl&quot;:&quot;%s/image/%d.jpg&quot;}"></a>' % (base, n)
                     for n in range(first, first + count)]
            self.reply("text/html", "\n".join(items).encode())
        elif url.path.startswith("/image/"):
            self.reply("image/jpeg", b"\xff\xd8\xff" + url.path.encode() + b"\xff\xd9")
        else:
            self.send_error(404)

    def reply(self, content_type, body):
        self.send_response(200)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    server = HTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
    print(server.server_port, flush=True)
    server.serve_forever()
