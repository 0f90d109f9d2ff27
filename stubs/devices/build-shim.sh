#!/bin/sh
# Stand-in helper (stubs/devices): builds ioctlshim.so, the LD_PRELOAD shim that lets Mono open
# the stand-ins' pseudo-terminals as serial ports. Needs gcc.
cd "$(dirname "$0")" && gcc -shared -fPIC -O2 -o ioctlshim.so ioctlshim.c -ldl
