#!/usr/bin/env python3
"""Stand-in for the SMS gateway, which can't be reached from here.

The site's requests reach it through Web.config's defaultProxy. It keeps a real credit count and an outbox:
  http-token-credit.php   the balance, as "Total Credits : N"
  http-tokenkeyapi.php    sends `message` to `number`: takes one credit and puts the message in the outbox
  /outbox                 what it was asked to send, as JSON (for a look or a test)
Usage: sms_gateway.py <port> <credits>
"""
import json
import sys
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

lock = threading.Lock()
credits = int(sys.argv[2])
outbox = []


class Gateway(BaseHTTPRequestHandler):
    def do_GET(self):
        self.answer()

    def do_POST(self):
        self.rfile.read(int(self.headers.get('Content-Length') or 0))
        self.answer()

    def answer(self):
        global credits
        url = urlsplit(self.path)
        query = {k: v[0] for k, v in parse_qs(url.query, keep_blank_values=True).items()}
        name = url.path.rsplit('/', 1)[-1]
        status = 200
        with lock:
            if name == 'http-token-credit.php':
                body = 'Total Credits : %d' % credits
            elif name == 'http-tokenkeyapi.php':
                if not query.get('number') or not query.get('message'):
                    status, body = 400, 'Error : number and message are required'
                elif credits <= 0:
                    status, body = 402, 'Error : insufficient credits'
                else:
                    credits -= 1
                    outbox.append({'number': query['number'], 'message': query['message'], 'senderid': query.get('senderid', '')})
                    body = 'Message submitted : %d' % len(outbox)
            elif name == 'outbox':
                body = json.dumps(outbox, ensure_ascii=False)
            else:
                status, body = 404, 'Error : no such page'
        data = body.encode('utf-8')
        self.send_response(status)
        self.send_header('Content-Type', 'text/plain; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.send_header('Connection', 'close')
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, format, *args):
        pass


ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Gateway).serve_forever()
