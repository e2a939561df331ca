# Stand-in for SQL Server: a TDS server on 127.0.0.1:1433 that runs each SQL batch
# on an in-memory SQLite database loaded from the SQL file named on the command line.
import socketserver, sqlite3, struct, sys

db = sqlite3.connect(':memory:', check_same_thread=False)
db.executescript(open(sys.argv[1], encoding='utf-8').read())


def text(s):
    return bytes([len(s)]) + s.encode('utf-16le')


def answer(kind, data):
    if kind == 0x12:
        return bytes([0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 11, 0, 0, 0, 0, 0, 2])
    if kind == 0x10:
        ack = b'\x01\x74\x00\x00\x04' + text('stub') + bytes(4)
        return struct.pack('<BH', 0xAD, len(ack)) + ack + struct.pack('<BHHQ', 0xFD, 0x10, 0xC1, 0)
    cursor = db.execute(data[struct.unpack('<I', data[:4])[0]:].decode('utf-16le'))
    columns = [c[0] for c in cursor.description]
    out = struct.pack('<BH', 0x81, len(columns))
    out += b''.join(struct.pack('<IHBH5s', 0, 1, 0xE7, 8000, b'\x09\x04\xd0\x00\x34') + text(c) for c in columns)
    rows = cursor.fetchall()
    for row in rows:
        out += b'\xd1' + b''.join(struct.pack('<H', len(v)) + v for v in (str(v).encode('utf-16le') for v in row))
    return out + struct.pack('<BHHQ', 0xFD, 0x10, 0xC1, len(rows))


class Connection(socketserver.BaseRequestHandler):
    def handle(self):
        packets = self.request.makefile('rb')
        while True:
            data = b''
            while not data or not head[1] & 1:
                head = packets.read(8)
                if len(head) < 8:
                    return
                data += packets.read(struct.unpack('>H', head[2:4])[0] - 8)
            out = answer(head[0], data)
            self.request.sendall(struct.pack('>BBHHBB', 4, 1, len(out) + 8, 0, 1, 0) + out)


socketserver.ThreadingTCPServer.allow_reuse_address = True
socketserver.ThreadingTCPServer.daemon_threads = True
socketserver.ThreadingTCPServer(('127.0.0.1', 1433), Connection).serve_forever()
