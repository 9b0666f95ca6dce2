#!/usr/bin/env bash
# Stand-in for the public LPR sources: serves https://lpr-source1.example/lpr.html ...
# lpr-source9.example on 127.0.0.1:443 (server.py, data from lpr-data.txt) for the LPR window's
# sync. Run as root: it adds the nine names to /etc/hosts, makes a local CA and a server
# certificate (in /tmp/lpr-stub) and puts the CA into the system store.
# Every step is skipped when already done, so running it again only restarts the server.
#
#   bash stubs/LprServer/start.sh        set up, (re)start the server, wait until it answers
#   bash stubs/LprServer/start.sh stop   stop the server, so that every source fails
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
state=/tmp/lpr-stub
names="$(printf 'lpr-source%d.example ' 1 2 3 4 5 6 7 8 9)"

if [ -f "$state/server.pid" ]; then
    kill "$(cat "$state/server.pid")" 2>/dev/null || true
    rm -f "$state/server.pid"
fi
[ "${1:-}" = stop ] && exit 0
mkdir -p "$state"

for name in $names; do
    grep -q "[[:space:]]$name\$" /etc/hosts || echo "127.0.0.1 $name" >> /etc/hosts
done

if [ ! -f "$state/server.crt" ]; then
    # A new CA gets a new name: Mono's store files CAs by name, and an old CA of the same name
    # left there would stand in for the new one.
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=LPR stand-in CA $(date +%s)" \
        -keyout "$state/ca.key" -out "$state/ca.crt" 2>/dev/null
    openssl req -newkey rsa:2048 -nodes -subj "/CN=lpr-source1.example" \
        -keyout "$state/server.key" -out "$state/server.csr" 2>/dev/null
    san="$(printf 'DNS:%s,' $names)"
    printf 'subjectAltName=%s\nextendedKeyUsage=serverAuth\n' "${san%,}" > "$state/server.ext"
    openssl x509 -req -in "$state/server.csr" -CA "$state/ca.crt" -CAkey "$state/ca.key" \
        -CAcreateserial -days 825 -extfile "$state/server.ext" -out "$state/server.crt" 2>/dev/null
fi

ca=/usr/local/share/ca-certificates/lpr-stand-in-ca.crt
if ! cmp -s "$state/ca.crt" "$ca"; then
    cp "$state/ca.crt" "$ca"
    # Mono keeps its own store: ca-certificates-mono's hook runs cert-sync on this update.
    update-ca-certificates >/dev/null 2>&1
fi

nohup python3 "$here/server.py" "$state/server.crt" "$state/server.key" \
    </dev/null >"$state/server.log" 2>&1 &
echo $! > "$state/server.pid"

for _ in $(seq 50); do
    if python3 -c 'import urllib.request; urllib.request.urlopen("https://lpr-source9.example/lpr.html", timeout=2)' 2>/dev/null; then
        echo "LPR stand-in answering on https://lpr-source1..9.example/lpr.html"
        exit 0
    fi
    sleep 0.2
done
echo "LPR stand-in did not answer; see $state/server.log" >&2
exit 1
