#!/usr/bin/env python3
"""Stand-ins for the two hosts the activation tool talks to, on 127.0.0.1 only.

- HTTP event collector replacement: POST /services/collector/event takes one JSON event with a
  "Splunk <token>" Authorization header, records it (printed here, listed by GET /events) and
  answers as a collector does; no such header gives 401, a body that is not a JSON event 400.
- Activation service stand-in: a licence server, so POST /quicktax/tyNN/pact2.php always refuses
  (403) and issues no code, whatever the keys. The request is recorded (GET /activations).

Usage: python3 stubs/services.py [port]   (default 8088, as stubs/IKC_Activator.exe.config says)
"""
import json
import re
import sys
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qsl

events = []
activations = []
lock = threading.Lock()


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def reply(self, status, body):
        data = json.dumps(body).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        lists = {"/events": events, "/activations": activations}
        if self.path not in lists:
            return self.reply(404, {"text": "Not found"})
        with lock:
            self.reply(200, list(lists[self.path]))

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0))
        if self.path == "/services/collector/event":
            return self.collect(body)
        match = re.fullmatch(r"/quicktax/ty(\d\d)/pact2\.php", self.path)
        if match:
            fields = dict(parse_qsl(body.decode("utf-8", "replace")))
            with lock:
                activations.append({"year": match.group(1), "fields": fields})
            print("activation refused:", fields, flush=True)
            return self.reply(403, {"text": "Forbidden"})
        self.reply(404, {"text": "Not found"})

    def collect(self, body):
        if not re.fullmatch(r"Splunk \S+", self.headers.get("Authorization", "")):
            return self.reply(401, {"text": "Token is required", "code": 2})
        try:
            event = json.loads(body.decode("utf-8"))
        except ValueError:
            event = None
        if not isinstance(event, dict) or "event" not in event:
            return self.reply(400, {"text": "Invalid data format", "code": 6})
        with lock:
            events.append(event["event"])
        print("event:", json.dumps(event["event"], ensure_ascii=False), flush=True)
        self.reply(200, {"text": "Success", "code": 0})

    def log_message(self, format, *args):
        pass


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8088
    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
