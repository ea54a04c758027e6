#!/usr/bin/env python3
"""Stand-in for the web servers the program talks to, which can't be reached here:
the Virtual Earth map tile servers (*.ortho.tiles.virtualearth.net), the maker's update
server (www.dorsavia.com/update/check) and the tracker (www.cytenix.net/tracker/control/
update.php and logout.php).

It is reached as an HTTP proxy: start it, then set http_proxy=http://127.0.0.1:PORT for the
program, so no address in the program changes.

    python3 stubs/server.py PORT [--version MAJOR.MINOR.PATCH] [--log FILE]

--version is the newest version the update check answers (without it the check gets 404).
--log FILE gets one line per request: method, address, posted form, answer.
Tiles are PNG images drawn from the tile's quadkey, so they differ by place and zoom."""
import argparse
import hashlib
import http.server
import re
import struct
import threading
import urllib.parse
import zlib

TILE = re.compile(r"^([rah])[0-3]\.ortho\.tiles\.virtualearth\.net$")
TILE_PATH = re.compile(r"^/tiles/([rah])([0-3]*)\.(png|jpeg)$")
NAME = re.compile(r"^[A-Za-z0-9_-]+$")


def png(size, rows):
    """A size x size RGB PNG from rows of 3 * size bytes."""
    def chunk(kind, data):
        return struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data))
    raw = b"".join(b"\0" + bytes(row) for row in rows)
    header = struct.pack(">IIBBBBB", size, size, 8, 2, 0, 0, 0)
    return b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", header) + chunk(b"IDAT", zlib.compress(raw)) + chunk(b"IEND", b"")


def tile(kind, quadkey):
    """Road map: a pale ground with grey roads every 64 px. Aerial: green and brown fields of
    16 px. Hybrid: fields with roads. The colours come from the quadkey."""
    seed = hashlib.md5(quadkey.encode()).digest()
    rows = []
    for y in range(256):
        if kind == "r":
            row = bytearray(bytes((230 - seed[0] % 40, 225 - seed[1] % 40, 200 - seed[2] % 40)) * 256)
        else:
            row = bytearray()
            for bx in range(16):
                b = seed[(bx + 3 * (y // 16)) % 16]
                row += bytes((60 + b % 80, 90 + b // 3 % 80, 40 + b % 30)) * 16
        if kind != "a":
            if y % 64 < 3:
                row = bytearray(b"\x80\x80\x80" * 256)
            else:
                for x in range(0, 256, 64):
                    row[3 * x:3 * x + 9] = b"\x80\x80\x80" * 3
        rows.append(row)
    return png(256, rows)


def tracker(path, form):
    """1 when quid and tid are names and a position, if sent, has lat and lon in range."""
    def one(name):
        values = form.get(name, [])
        return values[0] if len(values) == 1 else None

    for name in ("quid", "tid"):
        if not NAME.match(one(name) or ""):
            return "0"
    if path.endswith("/update.php") and ("lat" in form or "lon" in form):
        try:
            lat, lon = float(one("lat")), float(one("lon"))
        except (TypeError, ValueError):
            return "0"
        if not (-90 <= lat <= 90 and -180 <= lon <= 180):
            return "0"
    return "1"


class Handler(http.server.BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def address(self):
        if self.path.startswith("http://"):
            return urllib.parse.urlsplit(self.path)
        return urllib.parse.urlsplit("http://" + self.headers.get("Host", "") + self.path)

    def answer(self, status, body, kind, line):
        self.send_response(status)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)
        self.server.log(line + " -> " + (body.decode() if kind == "text/plain" else str(status)))

    def do_GET(self):
        url = self.address()
        host = url.hostname or ""
        tile_path = TILE_PATH.match(url.path)
        if TILE.match(host) and tile_path and tile_path.group(1) == host[0]:
            return self.answer(200, tile(host[0], tile_path.group(2)), "image/png", "GET " + url.geturl())
        if host == "www.dorsavia.com" and url.path == "/update/check" and self.server.version:
            return self.answer(200, self.server.version.encode(), "text/plain", "GET " + url.geturl())
        self.answer(404, b"not found", "text/plain", "GET " + url.geturl())

    def do_POST(self):
        url = self.address()
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("ascii", "replace")
        line = "POST " + url.geturl() + " " + body
        if url.hostname == "www.cytenix.net" and url.path in ("/tracker/control/update.php", "/tracker/control/logout.php"):
            form = urllib.parse.parse_qs(body, keep_blank_values=True)
            return self.answer(200, tracker(url.path, form).encode(), "text/plain", line)
        self.answer(404, b"not found", "text/plain", line)

    def log_message(self, format, *args):
        pass


class Server(http.server.ThreadingHTTPServer):
    daemon_threads = True

    def __init__(self, port, version, logfile):
        super().__init__(("127.0.0.1", port), Handler)
        self.version = version
        self.logfile = logfile
        self.lock = threading.Lock()

    def log(self, line):
        if self.logfile:
            with self.lock, open(self.logfile, "a") as f:
                f.write(line + "\n")


if __name__ == "__main__":
    parser = argparse.ArgumentParser()
    parser.add_argument("port", type=int)
    parser.add_argument("--version")
    parser.add_argument("--log")
    args = parser.parse_args()
    Server(args.port, args.version, args.log).serve_forever()
