# Stand-in for the treatment device: opens a pseudo-terminal, links it at the path given, and
# answers each frame read on it. A frame that ends with END_MESSAGE and whose sum is right gets an
# ACK frame; a frame that is cut off or wrong gets a NACK frame.
import os
import select
import sys
import tty

START_MESSAGE, PROTOCOL, END_MESSAGE = 0x02, 0x00, 0x03
MAGNETO_ADDR, APP_ADDR = 0xAA, 0xBB
ACK, NACK = 0xFF, 0xFE


def sum_of(frame):
    """The two sum bytes, high first: the low 16 bits of the bytes from PROTOCOL to the sum."""
    total = sum(frame[1:len(frame) - 3]) & 0xFFFF
    return [total >> 8, total & 0xFF]


def reply(code):
    frame = [START_MESSAGE, PROTOCOL, APP_ADDR, MAGNETO_ADDR, code, 0, 0, END_MESSAGE]
    frame[5:7] = sum_of(frame)
    return bytes(frame)


def main(path):
    master, slave = os.openpty()
    tty.setraw(slave)
    os.symlink(os.ttyname(slave), path)
    frame = b""
    while True:
        # A pause of half a second ends a frame that is still incomplete.
        if not select.select([master], [], [], 0.5)[0]:
            if frame:
                os.write(master, reply(NACK))
                frame = b""
            continue
        frame += os.read(master, 256)
        if len(frame) >= 8 and frame[-1] == END_MESSAGE and list(frame[-3:-1]) == sum_of(frame):
            os.write(master, reply(ACK))
            frame = b""


if __name__ == "__main__":
    main(sys.argv[1])
