# Stand-in helpers (stubs/devices): shared by the ESP8266/PF-680 and BLE-dongle/PF-280 stand-ins.
# A Linux pseudo-terminal linked as /dev/ttyUSBn plays the serial port, and the sample data file
# supplies the measurement values and curves. Not part of the program.
import datetime
import os
import queue
import select
import signal
import sys
import threading
import time
import tty


def log(*args):
    print(time_text(), *args, flush=True)


def time_text():
    return datetime.datetime.now().strftime('%H:%M:%S.%f')[:-3]


def le16(value):
    value &= 0xFFFF
    return bytes((value & 0xFF, value >> 8))


def sum16(data):
    return sum(data) & 0xFFFF


def ymdhms(when):
    """Year as a signed offset from 2000 (1980 is -20), as the drivers read it."""
    return bytes(((when.year - 2000) & 0xFF, when.month, when.day, when.hour, when.minute, when.second))


def cstr(text):
    return text.encode('utf-8') + b'\0'


def load_data(path):
    """Reads '<key> <name>=<value> ...' and '<key> <int> <int> ...' lines; '#' starts a comment.
    Returns {key: [fields, ...]} with one entry per line, so a key may repeat."""
    data = {}
    with open(path, encoding='utf-8') as f:
        for line in f:
            fields = line.split('#', 1)[0].split()
            if fields:
                data.setdefault(fields[0], []).append(fields[1:])
    return data


def values(fields):
    """name=value fields as a dict of strings."""
    return dict(field.split('=', 1) for field in fields)


def when(fields):
    """The time=YYYY-MM-DDTHH:MM:SS field of a name=value dict, or now."""
    if 'time' in fields:
        return datetime.datetime.strptime(fields['time'], '%Y-%m-%dT%H:%M:%S')
    return datetime.datetime.now()


def curve(data, key):
    return [int(v) for v in data.get(key, [[]])[0]]


class PtyPort:
    """A pseudo-terminal whose slave end is linked as the given /dev path. The stand-in keeps the
    slave open itself, so the master never sees a hang-up while the program opens and closes it."""

    def __init__(self, link):
        self.link = link
        self.master, self.slave = os.openpty()
        tty.setraw(self.slave)
        if os.path.islink(link):
            os.remove(link)
        os.symlink(os.ttyname(self.slave), link)
        self.lock = threading.Lock()
        for sig in (signal.SIGINT, signal.SIGTERM):
            signal.signal(sig, lambda *a: self.close())
        log('listening on', link, '->', os.ttyname(self.slave))

    def write(self, data):
        with self.lock:
            os.write(self.master, data)

    def read_loop(self, handle):
        """Calls handle(bytes) for every chunk the program writes; ends with the process."""
        while True:
            select.select([self.master], [], [])
            handle(os.read(self.master, 4096))

    def close(self):
        if os.path.islink(self.link):
            os.remove(self.link)
        log('removed', self.link)
        sys.exit(0)


def frame16(cmd, params):
    """55 AA | length LE16 (params + 4) | cmd | params | sum16 LE of all before | 0D: the frame of
    the BLE dongle and of the PF-680."""
    body = b'\x55\xaa' + le16(len(params) + 4) + bytes((cmd,)) + params
    return body + le16(sum16(body)) + b'\r'


def parse16(buf):
    """Splits complete frame16 frames off buf: returns ([(cmd, params), ...], rest)."""
    frames = []
    while True:
        i = buf.find(b'\x55\xaa')
        if i < 0:
            return frames, buf[-1:] if buf.endswith(b'\x55') else b''
        buf = buf[i:]
        if len(buf) < 4:
            return frames, buf
        end = 4 + (buf[2] | buf[3] << 8)
        if end < 8:
            buf = buf[2:]
            continue
        if len(buf) < end:
            return frames, buf
        f = buf[:end]
        if f[-1] == 0x0D and sum16(f[:-3]) == f[-3] | f[-2] << 8:
            frames.append((f[4], f[5:-3]))
            buf = buf[end:]
        else:
            buf = buf[2:]


def wait_answer(device, cmd, seconds):
    """Waits for the PC's answer to cmd in device.acks while device.online; returns its params."""
    deadline = time.time() + seconds
    while device.online and time.time() < deadline:
        try:
            answer, reply = device.acks.get(timeout=0.1)
        except queue.Empty:
            continue
        if answer == cmd:
            return reply
    log('no answer to 0x%02x' % cmd)
    return None


def start(target, *args):
    thread = threading.Thread(target=target, args=args, daemon=True)
    thread.start()
    return thread
