#!/bin/sh
# Builds RalviTix, the user32 stand-in and the tests, then runs the tests under Xvfb.
set -e
cd "$(dirname "$0")"
gcc -shared -fPIC -o stubs/libuser32.so stubs/user32.c -lX11 -lpthread
xbuild /nologo /verbosity:quiet src/RalviTix.Tests/RalviTix.Tests.csproj
LD_LIBRARY_PATH="$PWD/stubs" timeout 900 xvfb-run -a -s "-screen 0 1024x768x24" \
	nunit-console -nologo -noshadow src/RalviTix.Tests/bin/Debug/RalviTix.Tests.dll
