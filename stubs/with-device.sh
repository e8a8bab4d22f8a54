#!/usr/bin/env bash
# Runs a command with the device stand-in (device.py) on a pseudo-terminal linked at /dev/ttyACM9,
# where SerialPort.GetPortNames finds it, and with the WMI stand-in naming that port the device's
# virtual COM port. Needs root: it runs in a private mount namespace with an empty /sys/class.
set -eu
port=/dev/ttyACM9
if [ -z "${WITH_DEVICE_NAMESPACE:-}" ]; then
  exec env WITH_DEVICE_NAMESPACE=1 unshare -m --propagation private bash "$0" "$@"
fi
mount -t tmpfs none /sys/class
rm -f "$port"
python3 "$(dirname "$0")/device.py" "$port" &
device=$!
trap 'kill $device; rm -f "$port"' EXIT
while [ ! -e "$port" ]; do sleep 0.1; done
export WMI_SERIAL_PORTS="$port=STMicroelectronics Virtual COM Port ($port)"
"$@"
