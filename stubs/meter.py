#!/usr/bin/env python3
"""Stand-in for the multi-fibre colour/luminance meter (a device; not the real firmware).

It opens a pseudo-terminal, links its slave as a serial port name (e.g. /dev/ttyUSB7) so that
SerialPort.GetPortNames() lists it, and answers each command line the program sends with a
reply ended by EOT. Readings come from an input file that describes the display under test,
one line per fibre:  x  y  luminance  black_luminance  white_luminance  (cd/m², '#' comments).
A capture checks each fibre's luminance against the window of the chosen range; outside it the
fibre reads UNDER or OVER. A line typed on standard input is sent to the port as unsolicited
output. Mono's SerialPort needs ptyshim.so (LD_PRELOAD) to open the pty.

usage: meter.py INPUT --port /dev/ttyUSB7 [--serial SN] [--hardware NAME]
"""
import argparse
import os
import select
import signal
import sys
import time
import tty

EOT = "\x04"
# Luminance windows (cd/m²) of the capture ranges; 0 is AUTO.
RANGES = {0: (0.01, 100000.0), 1: (0.01, 10.0), 2: (0.1, 100.0), 3: (1.0, 1000.0),
          4: (10.0, 10000.0), 5: (100.0, 100000.0)}
PREFIXES = [(1e3, "k"), (1.0, ""), (1e-3, "m"), (1e-6, "u")]


def read_display(path):
    fibres = []
    with open(path) as f:
        for line in f:
            line = line.split("#")[0].split()
            if line:
                x, y, lum, black, white = (float(v) for v in line[:5])
                fibres.append({"x": x, "y": y, "lum": lum, "black": black, "white": white})
    return fibres


class Meter:
    def __init__(self, fibres, serial, hardware):
        self.fibres = fibres
        self.serial = serial
        self.hardware = hardware
        self.factor = 1
        self.averages = 4
        self.scientific = False
        self.calibration = 0
        self.readings = [None] * len(fibres)  # per fibre: (x, y, luminance) or "UNDER"/"OVER"
        self.contrast = {}                      # "black"/"white" -> luminances of the last contrast captures

    def capture(self, rng, key):
        low, high = RANGES[rng]
        for i, f in enumerate(self.fibres):
            lum = f[key]
            self.readings[i] = "UNDER" if lum < low else "OVER" if lum > high else (f["x"], f["y"], lum)

    def luminance_text(self, lum):
        if self.scientific:
            return "%.4E cd/m^2" % lum
        for scale, prefix in PREFIXES:
            if lum >= scale or prefix == "u":
                return "%.3f %scd/m^2" % (lum / scale, prefix)

    def fibre(self, text):
        if len(text) != 2 or not text.isdigit() or not 1 <= int(text) <= len(self.fibres):
            raise ValueError(text)
        return int(text) - 1

    def answer(self, cmd):
        try:
            if cmd == "GETHARDWARE":
                return self.hardware
            if cmd == "GETSERIAL":
                return self.serial
            if cmd == "GETFIBERS":
                return str(len(self.fibres))
            if cmd == "GETFACTOR":
                return str(self.factor)
            if cmd == "GETAVERAGE":
                return str(self.averages)
            if cmd.startswith("SETAVERAGE") and cmd[10:].isdigit() and 1 <= int(cmd[10:]) <= 60:
                self.averages = int(cmd[10:])
                return "OK"
            if cmd == "GETFORMAT":
                return "SCIENTIFIC" if self.scientific else "ENGINEERING"
            if cmd in ("SETSCIENTIFICFORMAT", "SETENGINEERINGFORMAT"):
                self.scientific = cmd == "SETSCIENTIFICFORMAT"
                return "OK"
            if cmd == "GETCALIBRATION":
                return str(self.calibration)
            if cmd.startswith("SETCALIBRATION") and len(cmd) == 15 and cmd[14].isdigit():
                self.calibration = int(cmd[14])
                return "OK"
            if cmd == "GETCHANNELSTATUS":
                return "".join("CH%02d: connected\r\n" % (i + 1) for i in range(len(self.fibres))) + "END"
            if cmd == "C" or (len(cmd) == 2 and cmd[0] == "C" and cmd[1] in "12345"):
                time.sleep(0.01 * self.averages)
                self.capture(int(cmd[1:] or 0), "lum")
                return "OK"
            if cmd in ("CAPTURECONTRASTLOW", "CAPTURECONTRASTHIGH"):
                key = "black" if cmd.endswith("LOW") else "white"
                self.capture(0, key)
                self.contrast[key] = [f[key] for f in self.fibres]
                return "OK"
            if cmd.startswith("GETXY"):
                r = self.readings[self.fibre(cmd[5:])]
                return r if isinstance(r, str) else "%.4f %.4f" % (r[0], r[1]) if r else "0.0000 0.0000"
            if cmd.startswith("GETLUMINANCE"):
                r = self.readings[self.fibre(cmd[12:])]
                return r if isinstance(r, str) else self.luminance_text(r[2] if r else 0.0)
            if cmd.startswith("GETCONTRASTRATIO"):
                i = self.fibre(cmd[16:])
                black, white = self.contrast.get("black"), self.contrast.get("white")
                return "%.1f" % (white[i] / black[i]) if black and white and black[i] > 0 else "0"
            if cmd == "DARKCALIBRATION":
                time.sleep(0.2)
                return "OK"
        except ValueError:
            pass
        return "SYNTAX ERROR"


def main():
    parser = argparse.ArgumentParser(description="Serial meter stand-in")
    parser.add_argument("input")
    parser.add_argument("--port", required=True)
    parser.add_argument("--serial", default="SN0001")
    parser.add_argument("--hardware", default="STANDIN")
    args = parser.parse_args()

    meter = Meter(read_display(args.input), args.serial, args.hardware)
    master, slave = os.openpty()
    tty.setraw(slave)
    if os.path.lexists(args.port):
        os.remove(args.port)
    os.symlink(os.ttyname(slave), args.port)

    def stop(*_):
        if os.path.islink(args.port):
            os.remove(args.port)
        sys.exit(0)
    signal.signal(signal.SIGTERM, stop)
    signal.signal(signal.SIGINT, stop)
    print("meter stand-in on %s (%d fibres)" % (args.port, len(meter.fibres)), flush=True)

    inputs = [master, sys.stdin.fileno()]
    pending = ""
    while True:
        ready, _, _ = select.select(inputs, [], [])
        if sys.stdin.fileno() in ready:
            line = sys.stdin.readline()
            if line:
                os.write(master, (line.rstrip("\n") + "\r\n").encode("ascii", "replace"))
            else:
                inputs.remove(sys.stdin.fileno())
        if master in ready:
            pending += os.read(master, 1024).decode("ascii", "replace")
            while "\r" in pending or "\n" in pending:
                cut = min(p for p in (pending.find("\r"), pending.find("\n")) if p != -1)
                cmd, pending = pending[:cut].strip(), pending[cut + 1:]
                if cmd:
                    os.write(master, (meter.answer(cmd) + EOT).encode("ascii"))


if __name__ == "__main__":
    main()
