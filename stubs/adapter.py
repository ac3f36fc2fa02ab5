#!/usr/bin/env python3
"""Stand-in for the UC-PROG1 adapter on the far end of the serial line.

It answers each command line ended by CR on standard input: *!A with one line naming the
module type, READHRGSET,64 and READHRAMPST,64 with 129 lines, QUIT with nothing, any other
command with one line. A lower-case command is taken as its upper-case form.
Run it behind a pty: socat pty,raw,echo=0,link=DIR/COM3 EXEC:"python3 stubs/adapter.py"
"""
import sys


def answer(line):
    command = line.split("=", 1)[0].upper()
    if command == "QUIT":
        return []
    if command == "*!A":
        return ["UC-PROG1"]
    if command in ("READHRGSET,64", "READHRAMPST,64"):
        return ["%s %03d" % (command.split(",")[0], i) for i in range(129)]
    return ["OK " + command]


def main():
    pending = b""
    while True:
        data = sys.stdin.buffer.read1(4096)
        if not data:
            return
        pending += data
        while b"\r" in pending:
            line, pending = pending.split(b"\r", 1)
            lines = answer(line.decode("ascii", "replace"))
            if lines:
                sys.stdout.buffer.write("".join(l + "\r" for l in lines).encode("ascii"))
                sys.stdout.buffer.flush()


if __name__ == "__main__":
    main()
