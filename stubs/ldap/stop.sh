#!/bin/sh
# Stops the Active Directory stand-in started by start.sh (by its pid file) and waits for it to exit.
HERE=$(cd "$(dirname "$0")" && pwd); W=${LDAP_WORK:-$HERE/work}
[ -f "$W/slapd.pid" ] || exit 0
kill "$(cat "$W/slapd.pid")" 2>/dev/null
i=0; while [ -f "$W/slapd.pid" ] && [ $i -lt 100 ]; do i=$((i+1)); sleep 0.1; done
