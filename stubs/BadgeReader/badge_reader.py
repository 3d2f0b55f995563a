#!/usr/bin/env python3
"""Stand-in for a device: the serial barcode badge reader that BarcodeComm/BadgeControl talk to.

It opens a pseudo-terminal, makes a symlink to its device path (the path the program uses as the
badge reader's port name, e.g. BadgeReaderComPort = /tmp/rgstation-badge), answers the reader's
version query ("VER" + CR) with the version text BarcodeComm checks for (08140A), and sends each
line typed on its standard input - and each line appended to the --watch file - as one badge scan
(the text followed by CR).

Usage: python3 badge_reader.py [--link /tmp/rgstation-badge] [--watch FILE]
Python 3 standard library only.
"""
import argparse
import os
import pty
import select
import sys
import time
import tty

VERSION_REPLY = b"08140A\r"


def main():
    ap = argparse.ArgumentParser(description="Simulated serial badge reader on a pseudo-terminal")
    ap.add_argument("--link", default="/tmp/rgstation-badge",
                    help="symlink made to the pseudo-terminal's device path (default %(default)s)")
    ap.add_argument("--watch", help="file whose appended lines are sent as badge scans")
    args = ap.parse_args()

    master, slave = pty.openpty()
    tty.setraw(slave)               # no echo, no CR/LF translation
    path = os.ttyname(slave)
    if args.link:
        try:
            if os.path.islink(args.link) or os.path.exists(args.link):
                os.remove(args.link)
            os.symlink(path, args.link)
        except OSError as e:
            print("cannot make link %s: %s" % (args.link, e), file=sys.stderr)
            return 1
    print("badge reader on %s%s" % (path, (" (link %s)" % args.link) if args.link else ""), flush=True)

    watch_pos = None
    if args.watch:
        if not os.path.exists(args.watch):
            open(args.watch, "a").close()
        watch_pos = os.path.getsize(args.watch)     # only lines appended from now on

    rx = b""
    inputs = [master]
    if sys.stdin is not None and not sys.stdin.closed:
        inputs.append(sys.stdin)
    try:
        while True:
            ready, _, _ = select.select(inputs, [], [], 0.2)
            if master in ready:
                try:
                    data = os.read(master, 1024)
                except OSError:
                    data = b""
                if not data:
                    # nobody has the port open: wait for the program to open it again
                    time.sleep(0.2)
                rx += data
                while b"\r" in rx:
                    cmd, rx = rx.split(b"\r", 1)
                    if cmd.strip().upper() == b"VER":
                        os.write(master, VERSION_REPLY)
            if sys.stdin in ready:
                line = sys.stdin.readline()
                if not line:
                    inputs.remove(sys.stdin)        # end of input: keep serving the port
                elif line.strip():
                    send_scan(master, line.strip())
            if watch_pos is not None:
                size = os.path.getsize(args.watch)
                if size < watch_pos:
                    watch_pos = 0                   # file was truncated
                if size > watch_pos:
                    with open(args.watch, "r") as f:
                        f.seek(watch_pos)
                        text = f.read()
                    # only whole lines; a partial last line waits for its newline
                    done = text.rfind("\n") + 1
                    watch_pos += len(text[:done].encode())
                    for line in text[:done].splitlines():
                        if line.strip():
                            send_scan(master, line.strip())
    except KeyboardInterrupt:
        pass
    finally:
        if args.link and os.path.islink(args.link):
            os.remove(args.link)
    return 0


def send_scan(master, text):
    os.write(master, text.encode("ascii", "replace") + b"\r")
    print("scan sent: %s" % text, flush=True)


if __name__ == "__main__":
    sys.exit(main())
