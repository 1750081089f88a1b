#!/usr/bin/env bash
# Stands in for an Active Directory domain controller: starts Debian's slapd on 127.0.0.1:PORT
# (default 10389, as PrinterPeer.exe.config names it) with ad.schema and the accounts in
# users.ldif, its config and database in DIR (default $TMPDIR/printerpeer-ldap).
# Does nothing when it is already running. Stop it with: kill $(cat DIR/slapd.pid)
# Usage: start.sh [DIR] [PORT]
set -euo pipefail
HERE="$(cd "$(dirname "$0")" && pwd)"
DIR="${1:-${TMPDIR:-/tmp}/printerpeer-ldap}"
PORT="${2:-10389}"
if [ -f "$DIR/slapd.pid" ] && kill -0 "$(cat "$DIR/slapd.pid")" 2>/dev/null; then exit 0; fi
rm -rf "$DIR" && mkdir -p "$DIR/db"
cat > "$DIR/slapd.conf" <<CONF
include /etc/ldap/schema/core.schema
include $HERE/ad.schema
modulepath /usr/lib/ldap
moduleload back_mdb
pidfile $DIR/slapd.pid
argsfile $DIR/slapd.args
database mdb
suffix "dc=printerpeer,dc=test"
directory $DIR/db
CONF
slapadd -q -f "$DIR/slapd.conf" -l "$HERE/users.ldif"
slapd -f "$DIR/slapd.conf" -h "ldap://127.0.0.1:$PORT/"
for i in $(seq 50); do
	ldapsearch -x -H "ldap://127.0.0.1:$PORT/" -s base -b "" namingContexts >/dev/null 2>&1 && exit 0
	sleep 0.1
done
echo "slapd did not answer on 127.0.0.1:$PORT" >&2; exit 1
