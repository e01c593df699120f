#!/usr/bin/env python3
"""Stand-in for RalviTix's image host (Python 3 standard library only), on 127.0.0.1.

POST /api/v1/image takes the multipart/form-data fields `caption` and `file` as
MainForm.WriteMultipartForm writes them, keeps the file under a new id, prints
"id<TAB>caption<TAB>bytes" and answers XML whose <url> is http://127.0.0.1:PORT/i/ID;
GET of that link returns the kept PNG. Anything else gets 404.

Usage: imagehost.py PORT
"""
import re
import secrets
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

images = {}


def form_fields(content_type, body):
    boundary = re.search(r'boundary=([^;]+)', content_type or '')
    fields = {}
    for part in body.split(b'--' + boundary.group(1).encode())[1:-1] if boundary else []:
        head, _, value = part[2:-2].partition(b'\r\n\r\n')
        fields[re.search(rb'name="([^"]*)"', head).group(1).decode()] = value
    return fields


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        if self.path != '/api/v1/image':
            return self.send_error(404)
        body = self.rfile.read(int(self.headers.get('Content-Length', 0)))
        fields = form_fields(self.headers['Content-Type'], body)
        if 'file' not in fields:
            return self.send_error(400)
        id = secrets.token_urlsafe(9)
        caption = fields.get('caption', b'').decode('utf-8')
        images[id] = fields['file']
        print(id, caption, len(fields['file']), sep='\t', flush=True)
        url = 'http://127.0.0.1:%d/i/%s' % (self.server.server_port, id)
        self.answer('application/xml', ('<?xml version="1.0" encoding="utf-8"?>\n'
                                        '<image><url>%s</url></image>\n' % url).encode())

    def do_GET(self):
        match = re.fullmatch(r'/i/([\w-]+)', self.path)
        if not match or match.group(1) not in images:
            return self.send_error(404)
        self.answer('image/png', images[match.group(1)])

    def answer(self, content_type, data):
        self.send_response(200)
        self.send_header('Content-Type', content_type)
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == '__main__':
    ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Handler).serve_forever()
