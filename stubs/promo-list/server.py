# Stand-in for the promo-list host, which can't be had here: serves this folder's files on a free port
# of 127.0.0.1, and answers a proxied request (GET http://host/path) with the file
# of that path. It prints its port, then runs until its standard input closes.
import http.server, os, sys, threading, urllib.parse

class Handler(http.server.SimpleHTTPRequestHandler):
    def translate_path(self, path):
        return super().translate_path(urllib.parse.urlsplit(path).path)

    def log_message(self, *args):
        pass

os.chdir(os.path.dirname(os.path.abspath(__file__)))
server = http.server.ThreadingHTTPServer(("127.0.0.1", 0), Handler)
print(server.server_address[1], flush=True)
threading.Thread(target=server.serve_forever, daemon=True).start()
sys.stdin.read()
