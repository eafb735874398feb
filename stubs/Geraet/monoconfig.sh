#!/bin/bash
# Writes to $1 a copy of /etc/mono/config in which MonoPosixHelper's set_signal (DTR/RTS, which a
# pseudo-terminal refuses) goes to a harmless libc function, so Mono's SerialPort opens the
# device stand-in's port. Use it with MONO_CONFIG=$1.
sed 's|^\(\s*<dllmap dll="MonoPosixHelper"\)|\t<dllmap dll="MonoPosixHelper" os="!windows"><dllentry dll="libc.so.6" name="set_signal" target="abs"/></dllmap>\n\1|' /etc/mono/config > "$1"
