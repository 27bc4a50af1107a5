#!/usr/bin/env python3
"""Stand-in for the printer's own web page (a device that can't be had here).

Answers GET /json/deviceinfo with {"mfg": ..., "productname": ..., "revision": ...} built from the
command line, and 404 for any other path.
Usage: deviceinfo.py MFG PRODUCTNAME [REVISION] [--host 127.0.0.1] [--port 80]
"""
import argparse
import json
from http.server import BaseHTTPRequestHandler, HTTPServer

parser = argparse.ArgumentParser()
parser.add_argument('mfg')
parser.add_argument('productname')
parser.add_argument('revision', nargs='?', default='1.00')
parser.add_argument('--host', default='127.0.0.1')
parser.add_argument('--port', type=int, default=80)
args = parser.parse_args()
body = json.dumps({'mfg': args.mfg, 'productname': args.productname, 'revision': args.revision}).encode()


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        if self.path != '/json/deviceinfo':
            self.send_error(404)
            return
        self.send_response(200)
        self.send_header('Content-Type', 'application/json')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)


HTTPServer((args.host, args.port), Handler).serve_forever()
