#!/usr/bin/env python3
"""Stand-in for the public LPR sources (https://lpr-source1.example/lpr.html ...
lpr-source9.example), which the LPR window's sync (FrmLprPrices.btnSynData_Click) fetches.

Answers /lpr.html for any of the nine host names with an HTML table built from lpr-data.txt
(read on every request), one row per date: date, 1-year rate, 5-year rate, the order the sync's
parser expects. start.sh maps the names to 127.0.0.1 and makes the certificate trusted.

Usage: server.py CERT KEY [PORT]   (PORT defaults to 443)
"""
import http.server
import os
import ssl
import sys

DATA = os.path.join(os.path.dirname(os.path.abspath(__file__)), "lpr-data.txt")


def page():
    rows = []
    with open(DATA, encoding="utf-8") as f:
        for line in f:
            fields = line.split()
            if len(fields) == 3 and not line.startswith("#"):
                rows.append("<tr><td>%s</td><td>%s%%</td><td>%s%%</td></tr>" % tuple(fields))
    return ("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>贷款市场报价利率</title></head>\n"
            "<body><table>\n<tr><th>日期</th><th>1年期</th><th>5年期以上</th></tr>\n%s\n</table></body></html>\n"
            % "\n".join(rows)).encode("utf-8")


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        if self.path.split("?")[0] != "/lpr.html":
            self.send_error(404)
            return
        body = page()
        self.send_response(200)
        self.send_header("Content-Type", "text/html; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, *args):
        pass


def main():
    port = int(sys.argv[3]) if len(sys.argv) > 3 else 443
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(sys.argv[1], sys.argv[2])
    server = http.server.ThreadingHTTPServer(("127.0.0.1", port), Handler)
    server.socket = context.wrap_socket(server.socket, server_side=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
