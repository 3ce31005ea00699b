#!/usr/bin/env python3
# Stand-in for the crash-report upload service of the server's ErrorReporterPlugin.
# POST /api/upload/crash stores the JSON report as <folder>/<n>.json and answers 200;
# a body that is not a JSON object with a "Type" answers 400.
# Usage: server.py <port> <folder>   (listens on 127.0.0.1)
import json, os, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

folder = sys.argv[2]
os.makedirs(folder, exist_ok=True)


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0))
        try:
            report = json.loads(body)
            ok = self.path == "/api/upload/crash" and isinstance(report, dict) and "Type" in report
        except ValueError:
            ok = False
        if ok:
            report["ReceivedVersionHeader"] = self.headers.get("X-Eco-Version")
            path = os.path.join(folder, "%d.json" % len(os.listdir(folder)))
            with open(path, "w") as f:
                json.dump(report, f)
        self.send_response(200 if ok else 400)
        self.end_headers()

    def log_message(self, fmt, *args):
        print(self.command, self.path, flush=True)


ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
