#!/usr/bin/env python3
# Stand-in (stubs/devices) for the BLE dongle on a serial port with a PF-280 spirometer in range.
# It answers the dongle commands of BleController (handshake, discovery, connect, GATT service
# and characteristic discovery, writes, notifications) and plays the PF-280 of PfmController
# over that GATT link for every PF-280 of the data file (one connection handle each): device info
# and state, its requests for time, user info and predicted values, and on each SIGUSR1 (the
# operator blowing a trial) the next result record of every connected PF-280 with its curves.
# Not part of the program.
# Usage (as root): python3 ble_dongle_pf280.py DATAFILE [/dev/ttyUSB1]; then kill -USR1 <pid>
import queue
import signal
import sys
import time

from common import (PtyPort, curve, frame16, le16, load_data, log, parse16, start, sum16, values,
                    wait_answer, when, ymdhms)

SERVICE = (0x0020, 0x002F, 0xFFF0)  # start handle, end handle, UUID
WRITE_HANDLE, NOTIFY_HANDLE = 0x0022, 0x0025
CHARS = {0xFFF6: (WRITE_HANDLE, 0x0A, WRITE_HANDLE),    # readable handle, permission, writable
         0xFFF7: (NOTIFY_HANDLE, 0x10, NOTIFY_HANDLE)}
INFO_KEYS = ('factory', 'name', 'type', 'sn', 'date', 'firmware', 'pcb', 'pcba')
RECORD_KEYS = ('Temperature', 'PEF', 'FEV1', 'FVC', 'FEV1Per', 'FEF50', 'FEF75', 'FEVd5', 'MMEF')
CHUNK = 40                          # curve points per frame


class Dongle:
    """Dongle frames (frame16) in, reports out."""

    def __init__(self, port, data):
        self.port, self.buf = port, b''
        self.devices = [Pf280(data, self, values(device), values(info), n + 1)
                        for n, (device, info) in enumerate(zip(data['280.device'], data['280.info']))]

    def report(self, cmd, params=b''):
        self.port.write(frame16(cmd, params))

    def notify(self, value, conn):
        self.report(0x0B, le16(NOTIFY_HANDLE) + le16(conn) + bytes((len(value),)) + value)

    def linked(self, p, at):
        """The connected PF-280 whose connection handle stands at p[at:at + 2], or None."""
        return next((d for d in self.devices if d.connected and le16(d.conn) == p[at:at + 2]), None)

    def feed(self, data):
        frames, self.buf = parse16(self.buf + data)
        for cmd, p in frames:
            if cmd != 0x0A:             # 0x0A: the program's keep-alive
                self.command(cmd, p)

    def services(self, conn):
        self.report(0x06, conn + b''.join(le16(v) for v in SERVICE))
        self.report(0x07, conn)

    def characteristics(self, uuids, conn):
        self.report(0x08, conn + b''.join(
            le16(CHARS[u][0]) + bytes((CHARS[u][1],)) + le16(CHARS[u][2]) + le16(u) for u in uuids))
        self.report(0x09, conn)

    def command(self, cmd, p):
        log('dongle < 0x%02x %s' % (cmd, p.hex()))
        if cmd == 0xFE:                 # handshake: a new start of the program, no PF-280 linked yet
            for d in self.devices:
                d.connected = d.online = False
            self.report(0xFE, b'\x01')
        elif cmd == 0x01:
            start(self.discover)
        elif cmd == 0x02:
            self.report(0x03)
        elif cmd == 0x03:
            for d in self.devices:
                if p[:6] == d.addr and not d.connected:
                    d.connected = True
                    self.report(0x04, p[:7] + le16(d.conn))
        elif cmd == 0x04 and self.linked(p, 0):
            d = self.linked(p, 0)
            d.connected = d.online = False
            self.report(0x05, le16(d.conn))
        elif cmd == 0x05 and self.linked(p, 0):
            self.services(p[:2])
        elif cmd == 0x0B and p[:2] == le16(SERVICE[2]) and self.linked(p, 2):
            self.services(p[2:4])
        elif cmd == 0x06 and self.linked(p, 4):
            self.characteristics(CHARS, p[4:6])
        elif cmd == 0x0C and (p[0] | p[1] << 8) in CHARS and self.linked(p, 6):
            self.characteristics([p[0] | p[1] << 8], p[6:8])
        elif cmd == 0x07 and p[:2] == le16(WRITE_HANDLE) and self.linked(p, 2):
            self.linked(p, 2).write(p[5:5 + p[4]])
        elif cmd == 0x09 and self.linked(p, 2):  # notifications on: the PF-280 starts talking
            self.linked(p, 2).start()

    def discover(self):
        time.sleep(0.3)
        for d in self.devices:
            if not d.connected:
                self.report(0x02, d.addr + b'\x00' + d.name.encode() + b'\0')
        time.sleep(1)
        self.report(0x03)

    def trial(self):
        """SIGUSR1: every connected PF-280 sends its next trial."""
        for d in self.devices:
            if d.online:
                d.trials.put(True)


class Pf280:
    """The PF-280: drives the session, each frame answered by the PC."""

    def __init__(self, data, dongle, device, info, conn):
        self.data, self.dongle, self.info, self.conn = data, dongle, info, conn
        self.addr = bytes(int(x, 16) for x in device['addr'].split(':'))
        self.name, self.connected, self.sent = device['name'], False, 0
        self.records = [f for f in data.get('280.record', []) if values(f).get('dev', str(conn)) == str(conn)]
        self.rx, self.acks, self.online, self.trials = b'', queue.Queue(), False, queue.Queue()

    def start(self):
        if not self.online:
            self.online, self.rx, self.trials = True, b'', queue.Queue()
            start(self.session, self.trials)

    def send_wait(self, cmd, params=b''):
        """Sends a PF-280 frame in 20-byte notifications; waits up to 5 s for the PC's answer."""
        if not self.online:
            return None
        body = b'\x55\xaa' + bytes((len(params) + 4, cmd)) + params
        frame = body + le16(sum16(body)) + b'\r'
        for i in range(0, len(frame), 20):
            self.dongle.notify(frame[i:i + 20], self.conn)
        return wait_answer(self, cmd, 5)

    def write(self, value):
        """The PC's answers, written to FFF6 in pieces of up to 20 bytes."""
        self.rx += value
        while len(self.rx) >= 3:
            start_at = self.rx.find(b'\x55\xaa')
            if start_at < 0:
                self.rx = b''
                return
            self.rx = self.rx[start_at:]
            end = self.rx[2] + 3
            if len(self.rx) < end:
                return
            frame, self.rx = self.rx[:end], self.rx[end:]
            if frame[-1] == 0x0D and sum16(frame[:-3]) == frame[-3] | frame[-2] << 8:
                log('PC > 0x%02x %s' % (frame[3], frame[4:-3].hex()))
                self.acks.put((frame[3], frame[4:-3]))

    def session(self, trials):
        time.sleep(0.5)
        for kind, key in enumerate(INFO_KEYS):
            self.send_wait(0x01, bytes((kind,)) + self.info.get(key, '').encode() + b'\0')
        self.send_wait(0x02, b'\x00')                   # idle
        log('PC time:', (self.send_wait(0x12) or b'').hex())
        while self.online and trials is self.trials and self.records:
            try:
                trials.get(timeout=0.5)
            except queue.Empty:
                continue
            fields = self.records[self.sent % len(self.records)]    # after the last, from the first
            self.sent += 1
            log(self.name, 'trial', self.sent)
            user = self.send_wait(0x09) or b''
            log('user info:', user.hex(), user.split(b'\0')[0])
            log('predicted values:', (self.send_wait(0x11) or b'').hex())
            self.send_wait(0x02, b'\x01')               # testing
            v = values(fields)
            at = ymdhms(when(v))
            self.send_wait(0x04, at + b''.join(le16(int(v.get(k, 0))) for k in RECORD_KEYS))
            if 'EV' in v:
                self.send_wait(0x10, le16(int(v['EV'])))
            if 'FEF25' in v:
                self.send_wait(0x13, le16(int(v['FEF25'])))
            self.send_wait(0x05, at)
            for kind, name in ((1, 'ft'), (2, 'fv'), (3, 'vt')):   # VT last: it ends the record
                points = curve(self.data, '280.%s.%d' % (name, self.conn)) or curve(self.data, '280.' + name)
                for i in range(0, len(points), CHUNK):
                    self.send_wait(0x05, bytes((kind,)) + b''.join(
                        le16(p) for p in points[i:i + CHUNK]))
                self.send_wait(0x05, b'\x00')
            self.send_wait(0x02, b'\x02')               # test done
            self.send_wait(0x02, b'\x00')


def main():
    data = load_data(sys.argv[1])
    port = PtyPort(sys.argv[2] if len(sys.argv) > 2 else '/dev/ttyUSB1')
    dongle = Dongle(port, data)
    signal.signal(signal.SIGUSR1, lambda *a: dongle.trial())
    port.read_loop(dongle.feed)


if __name__ == '__main__':
    main()
