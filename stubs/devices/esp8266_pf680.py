#!/usr/bin/env python3
# Stand-in (stubs/devices) for the ESP8266 Wi-Fi module (AT firmware) with a PF-680 spirometer
# joined to its access point. It answers the AT dialogue that EspController and
# Pfm680Driver send over the serial port, and plays the PF-680 over the module's UDP and TCP
# links: search and connect, device info and state, FVC/VC/MVV tests with their curves,
# calibration, environment parameters, stored records (data sync) and its requests for patient,
# predicted values and time. Values and curves come from the data file. Not part of the program.
# The stored records are offered after connecting, and again on SIGUSR1 (the operator choosing
# "sync data" on the device).
# Usage (as root): python3 esp8266_pf680.py DATAFILE [/dev/ttyUSB0]
import datetime
import queue
import signal
import sys
import time

from common import (PtyPort, cstr, curve, frame16, le16, load_data, log, parse16, start,
                    sum16, values, wait_answer, when, ymdhms)

AP_IP = '192.168.4.1'
DEVICE_IP = '192.168.4.2'           # the PF-680's address on the module's network
DEVICE_MAC = '5c:cf:7f:68:00:01'
DEVICE_UDP_PORT = 7680              # where the PF-680 listens for search and connect packets
DEVICE_TCP_PORT = 50680             # the PF-680's own end of its TCP link
TCP_LINK = 1                        # module link id of that TCP link

ST_IDLE, ST_FVC, ST_VC, ST_MVV, ST_CAL, ST_CHECK, ST_ZERO, ST_MOVING, ST_DONE = (
    0x00, 0x01, 0x11, 0x21, 0x31, 0x41, 0x51, 0x61, 0x02)
INFO_KEYS = ('factory', 'name', 'type', 'sn', 'date', 'firmware', 'pcb', 'pcba')
FVC_KEYS = ('PEF', 'FEV1', 'FVC', 'FEV1pFVC', 'FEF25', 'FEF50', 'FEF75', 'FEVd5', 'MMEF', 'EV',
            'PIF', 'FIF50', 'FIC')
FVC_TAIL_KEYS = ('PEFTime', 'Start', 'End', 'FEV6')
CAL_KEYS = ('EXP', 'INSP', 'I1', 'I2', 'I3', 'E1', 'E2', 'E3')
TRIS_KEYS = ('LE', 'LI', 'ME', 'MI', 'HE', 'HI') + tuple('I%d' % i for i in range(1, 10)) + tuple(
    'E%d' % i for i in range(1, 10))
CHUNK = 40                          # curve points per frame


def words(fields, keys):
    return b''.join(le16(int(fields.get(k, 0))) for k in keys)


class Module:
    """The ESP8266: AT commands in, replies, link events and +IPD data out."""

    def __init__(self, port):
        self.port = port
        self.device = None
        self.buf = b''
        self.sending = None         # (link, count, ip, port) while CIPSEND data is awaited
        self.skip_lf = False
        self.ssid, self.passwd, self.channel = 'ESP_68A001', '12345678', 1
        self.server_port = None
        self.links = {}             # id -> [type, remote ip, remote port, local port, tetype]
        self.listed = False         # the device's TCP link has been shown by AT+CIPSTATUS

    def out(self, *lines):
        self.port.write(''.join(line + '\r\n' for line in lines).encode())

    def feed(self, data):
        self.buf += data
        while True:
            if self.sending:
                # The program ends each command with CR LF plus its NewLine LF: drop that LF.
                if self.skip_lf and self.buf:
                    if self.buf[:1] == b'\n':
                        self.buf = self.buf[1:]
                    self.skip_lf = False
                link, count, ip, rport = self.sending
                if self.skip_lf or len(self.buf) < count:
                    return
                payload, self.buf = self.buf[:count], self.buf[count:]
                self.sending = None
                self.out('', 'Recv %d bytes' % count, '', 'SEND OK')
                if link == TCP_LINK and link in self.links:
                    self.device.tcp(payload)
                elif link == 0:
                    self.device.udp(ip, rport, payload)
                continue
            if b'\n' not in self.buf:
                return
            line, self.buf = self.buf.split(b'\n', 1)
            at = line.find(b'AT')   # bytes before it are another driver's probe
            if at >= 0:
                self.command(line[at:].decode('utf-8', 'replace').strip())

    def command(self, cmd):
        log('AT <', cmd)
        name, _, arg = cmd.partition('=')
        args = [a.strip('"') for a in arg.split(',')] if arg else []
        if cmd == 'AT' or name in ('AT+RFPOWER', 'AT+CIPMUX', 'AT+CIPDINFO', 'AT+CIPSTO',
                                   'AT+CIPAP', 'AT+CIPAP_CUR'):
            self.out('', 'OK')
        elif cmd == 'AT+GMR':
            self.out('AT version:1.2.0.0(stand-in)', 'SDK version:2.0.0(stand-in)',
                     'compile time:' + time.strftime('%b %d %Y %H:%M:%S'), '', 'OK')
        elif cmd == 'AT+CWSAP_CUR?':
            self.out('+CWSAP_CUR:"%s","%s",%d,%d,4,0' % (self.ssid, self.passwd, self.channel,
                                                       3 if self.passwd else 0), '', 'OK')
        elif name in ('AT+CWSAP', 'AT+CWSAP_CUR', 'AT+CWSAP_DEF') and len(args) >= 3:
            self.ssid, self.passwd, self.channel = args[0], args[1], int(args[2])
            self.out('', 'OK')
        elif cmd == 'AT+CIPAP?':
            self.out('+CIPAP:ip:"%s"' % AP_IP, '+CIPAP:gateway:"%s"' % AP_IP,
                     '+CIPAP:netmask:"255.255.255.0"', '', 'OK')
        elif cmd == 'AT+CWLIF':
            self.out('%s,%s' % (DEVICE_IP, DEVICE_MAC), '', 'OK')
        elif cmd == 'AT+CIPSTATUS':
            lines = ['STATUS:%d' % (3 if self.links else 2)]
            for i, link in sorted(self.links.items()):
                lines.append('+CIPSTATUS:%d,"%s","%s",%d,%d,%d' % tuple([i] + link))
            self.out(*lines + ['', 'OK'])
            self.listed = TCP_LINK in self.links
        elif name == 'AT+CIPSERVER':
            self.server_port = int(args[1]) if args[0] == '1' else None
            self.out('', 'OK')
        elif name == 'AT+CIPSTART' and len(args) >= 5:
            link = int(args[0])
            if link in self.links:
                self.out('ALREADY CONNECTED', '', 'ERROR')
            else:
                self.links[link] = [args[1], args[2], int(args[3]), int(args[4]), 0]
                self.out('%d,CONNECT' % link, '', 'OK')
        elif name == 'AT+CIPSEND' and len(args) >= 2 and int(args[0]) in self.links:
            link = int(args[0])
            ip, rport = (args[2], int(args[3])) if len(args) >= 4 else self.links[link][1:3]
            self.sending, self.skip_lf = (link, int(args[1]), ip, rport), True
            self.port.write(b'\r\nOK\r\n> ')
        elif name == 'AT+CIPCLOSE' and int(args[0]) in self.links:
            link = int(args[0])
            del self.links[link]
            self.out('%d,CLOSED' % link, '', 'OK')
            if link == TCP_LINK:
                self.device.closed()
        else:
            self.out('', 'ERROR')

    def udp_out(self, payload):
        """A datagram from the device to the PC's UDP listener (link 0)."""
        if 0 in self.links:
            self.port.write(('+IPD,0,%d,%s,%d:' % (len(payload), DEVICE_IP, DEVICE_UDP_PORT))
                            .encode() + payload)

    def tcp_out(self, payload):
        if TCP_LINK in self.links:
            self.port.write(('+IPD,%d,%d,%s,%d:' % (TCP_LINK, len(payload), DEVICE_IP,
                                                     DEVICE_TCP_PORT)).encode() + payload)

    def connect(self, tcp_port):
        """The device opens its TCP link to the module's server."""
        time.sleep(0.2)
        if self.server_port != tcp_port or TCP_LINK in self.links:
            log('no TCP server on port', tcp_port)
            return
        self.links[TCP_LINK] = ['TCP', DEVICE_IP, DEVICE_TCP_PORT, tcp_port, 1]
        self.listed = False
        self.out('%d,CONNECT' % TCP_LINK)
        self.device.connected()


class Pfm680:
    """The PF-680 on the module's network."""

    def __init__(self, data, module):
        self.data, self.module = data, module
        info = values(data['680.info'][0])
        self.info = [info.get(k, '') for k in INFO_KEYS]
        env = values(data['680.env'][0])
        self.env = [int(env['T']), int(env['H']), int(env['P'])]
        # The calibration in effect (current), the one before it (last), and a finished
        # volume calibration whose coefficients are not saved yet (pending).
        self.cal_current = self.cal_last = self.calibration('680.cal', 0, None)
        self.pending = None
        self.tris = self.calibration('680.tris', 0, None)
        self.upload_offsets = {}
        self.state, self.locked, self.busy, self.abort, self.online = ST_IDLE, False, False, False, False
        self.rx = b''
        self.acks, self.jobs = queue.Queue(), queue.Queue()

    # -- frames --
    def send(self, cmd, params=b''):
        self.module.tcp_out(frame16(cmd, params))

    def send_wait(self, cmd, params=b''):
        """Sends a frame and waits up to 3 s for the PC's answer with the same command."""
        self.send(cmd, params)
        return wait_answer(self, cmd, 3)

    def set_state(self, state):
        self.state = state
        self.send_wait(0x02, bytes((state,)))

    # -- link events (module's reader thread) --
    def udp(self, ip, port, payload):
        if (ip, port) != (DEVICE_IP, DEVICE_UDP_PORT) or len(payload) != 20 or \
                sum16(payload[:18]) != payload[18] | payload[19] << 8:
            return
        if payload[0] == 1:             # search: answer SN and firmware
            log('search packet')
            reply = cstr(self.info[3]) + cstr(self.info[5])
            self.module.udp_out(reply + le16(sum16(reply)))
        elif payload[0] == 2 and not self.online:   # connect to the given TCP port
            log('connect packet')
            start(self.module.connect, payload[2] | payload[3] << 8)

    def connected(self):
        self.online, self.locked, self.state, self.rx = True, False, ST_IDLE, b''
        self.acks, self.jobs = queue.Queue(), queue.Queue()   # a session of an earlier link ends
        start(self.session, self.jobs)

    def closed(self):
        log('TCP link closed')
        self.online = False
        self.jobs.put(None)

    def tcp(self, payload):
        frames, self.rx = parse16(self.rx + payload)
        for cmd, params in frames:
            log('PC > 0x%02x %s' % (cmd, params.hex()))
            if cmd >= 0x20:
                self.command(cmd, params)
            else:
                self.acks.put((cmd, params))

    def command(self, cmd, p):
        """The PC's requests (0x20..0x33, 0x91, 0x92), answered at once."""
        if cmd == 0x20:
            self.locked = p[:1] == b'\x01'
            self.send(cmd, b'\x01')
            if not self.locked and self.state == ST_DONE:
                self.jobs.put(lambda: self.set_state(ST_IDLE))
        elif cmd == 0x21:
            self.test_control(p[0], p[1] if len(p) > 1 else 0)
        elif cmd == 0x28:
            self.send(cmd, self.upload(p[0]))
        elif cmd == 0x29:
            if p[:1] == b'\x01':
                self.env = [int.from_bytes(p[1:3], 'little', signed=True), p[3],
                            int.from_bytes(p[4:6], 'little', signed=True)]
            self.send(cmd, le16(self.env[0]) + bytes((self.env[1],)) + le16(self.env[2]))
        elif cmd == 0x32:
            pending, self.pending = self.pending, None
            if p[:1] == b'\x01' and pending:
                self.cal_last, self.cal_current = self.cal_current, pending
            self.send(cmd, bytes((pending[0][-1] if pending else 1,)))
        elif cmd == 0x33:
            # 0 while the device holds three-flow data (the program asks before overwriting it).
            self.send(cmd, b'\x00' if self.tris else b'\x01')
        elif cmd == 0x91:
            self.send(cmd, bytes((self.state,)))
        elif cmd == 0x92:
            log('device time set to', p.hex())
            self.send(cmd, b'\x01')
        else:
            log('unknown command 0x%02x' % cmd)

    def test_control(self, model, volume):
        if model == 0:
            self.abort = True
            self.send(0x21, b'\x01')
            self.jobs.put(lambda: self.set_state(ST_IDLE))
            return
        flows = {1: self.fvc_test, 2: self.vc_test, 3: self.mvv_test, 5: self.volume_calibration,
                 6: self.three_flow_calibration, 8: self.self_test}
        ok = model in flows and not self.busy and (self.state == ST_IDLE or model == 8)
        self.send(0x21, b'\x01' if ok else b'\x00')
        if ok:
            self.busy, self.abort = True, False
            self.jobs.put(lambda: flows[model](volume))

    # -- the device's own thread --
    def session(self, jobs):
        for _ in range(50):             # frames before the link is listed are dropped
            if self.module.listed:
                break
            time.sleep(0.1)
        time.sleep(0.3)
        for kind, text in enumerate(self.info):
            self.send_wait(0x01, bytes((kind,)) + cstr(text))
        log('PC time:', (self.send_wait(0x12) or b'').hex())
        self.set_state(ST_IDLE)
        self.sync_stored()
        while self.online and jobs is self.jobs:
            try:
                job = jobs.get(timeout=3)
            except queue.Empty:
                self.set_state(self.state)      # heartbeat
                continue
            if job:
                try:
                    job()
                finally:
                    self.busy = False

    def ask_patient(self):
        """Asks for the patient (0x09) and predicted values (0x11); returns (id, sheet time)."""
        p = self.send_wait(0x09) or b''
        try:
            fields, i = [], 0
            # id, sex birth height weight uid-type, uid type name, name, sheet id, inspection id,
            # inspection name, details, content; then the sheet time
            for size in (0, 1 + 3 + 2 + 2 + 1, 0, 0, 0, 8, 0, 0, 0):
                if size:
                    i += size
                else:
                    j = p.index(b'\0', i)
                    fields.append(p[i:j].decode('utf-8', 'replace'))
                    i = j + 1
            sheet = p[i:i + 6]
            log('patient: id=%s name=%s sheet=%s' % (fields[0], fields[2], sheet.hex()))
        except ValueError:
            fields, sheet = ['0'], ymdhms(datetime.datetime.now())
        log('predicted values:', (self.send_wait(0x11) or b'').hex())
        return fields[0], sheet

    def live_curve(self, key, slot=None):
        """Sends the f,v,t points of <key>.live as live-curve frames; False if stopped. With slot
        (stroke number -> 0 low, 1 middle, 2 high flow), each stroke that ends (the flow changes
        sign, or the curve ends) is counted and the push/pull counts are sent (0x10)."""
        points = [[int(x) for x in p.split(',')] for p in self.data.get(key + '.live', [[]])[0]]
        counts, last = [0] * 6, 0
        for i in range(0, len(points), 10):
            if self.abort or not self.online:
                return False
            chunk = points[i:i + 10]
            self.send(0x15, b''.join(le16(f) + le16(v) + le16(t) for f, v, t in chunk))
            for n, (f, v, t) in enumerate(chunk):
                sign = (f > 0) - (f < 0)
                if slot and last and (sign == -last or (sign and i + n == len(points) - 1)):
                    way = 0 if last > 0 else 1      # 0 breathing out (push), 1 in (pull)
                    counts[2 * slot(sum(counts[way::2])) + way] += 1
                    self.send(0x10, bytes(counts))
                last = sign or last
            time.sleep(0.1)
        return not self.abort

    def send_curve(self, cmd, header, kind, points):
        self.send_wait(cmd, b'\x04' + header)
        for i in range(0, len(points), CHUNK):
            self.send_wait(cmd, bytes((kind,)) + b''.join(le16(v) for v in points[i:i + CHUNK]))
        self.send_wait(cmd, b'\x00')

    def send_result(self, kind, uid, sheet, at):
        """Sends the FVC, VC or MVV result of the data file with its curves."""
        v = values(self.data['680.' + kind][0])
        head = sheet + cstr(uid) + ymdhms(at) + le16(self.env[0])
        env_tail = le16(self.env[2]) + bytes((self.env[1],))
        if kind == 'fvc':
            self.send_wait(0x04, head + words(v, FVC_KEYS) + env_tail +
                           bytes((int(v.get('ZeroTime', 0)),)) + words(v, FVC_TAIL_KEYS))
            for curve_type, name in ((1, 'ft'), (2, 'fv'), (3, 'vt')):
                self.send_curve(0x05, head[:-2], curve_type, curve(self.data, '680.fvc.' + name))
        elif kind == 'vc':
            self.send_wait(0x14, head + words(v, ('VC', 'VT', 'IRV', 'ERV', 'IC')) + env_tail)
            self.send_curve(0x17, head[:-2], 7, curve(self.data, '680.vc.curve'))
        else:
            self.send_wait(0x16, head + words(v, ('MVV', 'VT', 'RR')) + env_tail)
            self.send_curve(0x17, head[:-2], 8, curve(self.data, '680.mvv.curve'))

    def test(self, kind, state):
        uid, sheet = self.ask_patient()
        self.set_state(state)
        if self.live_curve('680.' + kind):
            self.send_result(kind, uid, sheet, datetime.datetime.now())
            self.set_state(ST_DONE)

    def fvc_test(self, volume):
        self.test('fvc', ST_FVC)

    def vc_test(self, volume):
        self.test('vc', ST_VC)

    def mvv_test(self, volume):
        self.test('mvv', ST_MVV)

    def calibration(self, key, volume, at):
        """(payload, curve) of a calibration record: env, volume, time, values, result."""
        if key not in self.data:
            return None
        v = values(self.data[key][0])
        payload = (le16(self.env[0]) + bytes((self.env[1],)) + le16(self.env[2]) +
                   bytes((volume or int(v.get('V', 3)),)) + ymdhms(at or when(v)) +
                   words(v, CAL_KEYS if key == '680.cal' else TRIS_KEYS) +
                   bytes((int(v.get('RESULT', 0)),)))
        return payload, curve(self.data, key + '.curve')

    def volume_calibration(self, volume):
        self.set_state(ST_CAL)
        if self.live_curve('680.cal', lambda n: 1):
            self.pending = self.calibration('680.cal', volume, datetime.datetime.now())
            self.send_wait(0x13, b'\x00' + self.pending[0])
            self.set_state(ST_DONE)

    def three_flow_calibration(self, volume):
        self.set_state(ST_CHECK)
        if self.live_curve('680.tris', lambda n: min(n // 3, 2)):
            self.tris = self.calibration('680.tris', volume, datetime.datetime.now())
            self.send_wait(0x13, b'\x01' + self.tris[0])
            self.set_state(ST_DONE)

    def self_test(self, volume):
        for state in (ST_ZERO, ST_MOVING, ST_IDLE):
            self.set_state(state)
            time.sleep(1)

    def upload(self, model):
        """Answer to 0x28: calibration data (models 0-2) or the next chunk of its curve (3-5)."""
        record = (self.cal_current, self.cal_last, self.tris)[model % 3]
        if model < 3:
            return bytes((model, 2)) + record[0] if record else bytes((model, 3))
        points = record[1] if record else []
        offset = self.upload_offsets.get(model, 0)
        if offset >= len(points):
            self.upload_offsets[model] = 0
            return bytes((model, 0))
        self.upload_offsets[model] = offset + CHUNK
        return bytes((model, 1)) + b''.join(le16(v) for v in points[offset:offset + CHUNK])

    def sync_stored(self):
        """Offers each stored record (0x06); sends the ones the PC accepts."""
        for fields in self.data.get('680.stored', []):
            v = values(fields)
            at, birth = when(v), datetime.datetime.strptime(v['birth'], '%Y-%m-%d')
            kind = v['kind'].lower()
            reply = self.send_wait(0x06, cstr(v['id']) + bytes((int(v['sex']),)) +
                                   ymdhms(birth)[:3] + le16(int(v['height'])) +
                                   le16(int(v['weight'])) + b'\x00' + cstr('') +
                                   cstr(v.get('name', '')) +
                                   bytes((('fvc', 'vc', 'mvv').index(kind),)) + ymdhms(at))
            log('stored %s record of %s %s' % (kind, v['id'], 'accepted' if reply == b'\x00'
                                                   else 'refused'))
            if reply == b'\x00':
                self.send_result(kind, v['id'], ymdhms(at), at)
        self.set_state(ST_IDLE)


def main():
    data = load_data(sys.argv[1])
    port = PtyPort(sys.argv[2] if len(sys.argv) > 2 else '/dev/ttyUSB0')
    module = Module(port)
    module.device = Pfm680(data, module)
    signal.signal(signal.SIGUSR1, lambda *a: module.device.jobs.put(module.device.sync_stored))
    port.read_loop(module.feed)


if __name__ == '__main__':
    main()
