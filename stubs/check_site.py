# Stand-in for the web site at ProxyForm's fixed check address, which these machines can't reach.
# tinyproxy hands the check's GET on to it through the Upstream line of stubs/tinyproxy*.conf.
# Usage: python3 stubs/check_site.py [port]   (port 18081 by default, on 127.0.0.1)
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer


class Site(BaseHTTPRequestHandler):
    def do_GET(self):
        body = ("<html><body>%s</body></html>" % self.path).encode()
        self.send_response(200)
        self.send_header("Content-Type", "text/html")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


HTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 18081), Site).serve_forever()
