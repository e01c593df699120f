#!/bin/sh
# Starts RalviTix here on the current DISPLAY with the stand-ins: libuser32.so for
# Windows' user32.dll and imagehost.py for the image host (on 127.0.0.1:$PORT, 8765
# unless PORT is set), building whatever is missing first.
set -e
stubs=$(cd "$(dirname "$0")" && pwd)
app="$stubs/../src/RalviTix"
exe="$app/bin/Debug/RalviTix.exe"
[ -f "$exe" ] || xbuild /nologo /verbosity:quiet "$app/RalviTix.csproj"
[ -f "$stubs/libuser32.so" ] || gcc -shared -fPIC -o "$stubs/libuser32.so" "$stubs/user32.c" -lX11 -lpthread
port=${PORT:-8765}
sed -i "s|key=\"postUrl\" value=\"[^\"]*\"|key=\"postUrl\" value=\"http://127.0.0.1:$port/api/v1/image\"|" "$exe.config"
python3 "$stubs/imagehost.py" "$port" &
host=$!
trap 'kill $host' EXIT
LD_LIBRARY_PATH="$stubs${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}" mono "$exe"
