#!/bin/sh
# Stand-in for the device's own programs that the code starts: \Windows\SetPowerState.exe (reboot), ctlpnl.exe
# (the control panel) and connmc.exe (network settings). The plug-in host copies it into \Windows under those
# names; a run only records what it was asked: its arguments, as a line of <name>.log beside it.
echo "$*" >> "${0%.exe}.log"
