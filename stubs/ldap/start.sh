#!/bin/sh
# Stand-in for Active Directory: starts a throw-away slapd (Debian's slapd, ldap-utils) as the current user on
# ldap://127.0.0.1:PORT with a fresh database in $LDAP_WORK (default ./work), seeded from seed.ldif and any LDIF given after
# the port. Entries under DC=example,DC=local, bind DN cn=admin,dc=example,dc=local, password secret. The database has the
# empty suffix, so that a path without a DN (LDAP://host:port, AD's default naming context) searches the whole tree.
# Stop it with stop.sh.
# usage: start.sh [port] [more.ldif ...]
set -e
HERE=$(cd "$(dirname "$0")" && pwd)
PORT=${1:-3890}; [ $# -gt 0 ] && shift
W=${LDAP_WORK:-$HERE/work}
rm -rf "$W"; mkdir -p "$W/data"
cat > "$W/slapd.conf" <<CONF
include   /etc/ldap/schema/core.schema
include   /etc/ldap/schema/cosine.schema
include   /etc/ldap/schema/inetorgperson.schema
include   $HERE/ad-mini.schema
pidfile   $W/slapd.pid
argsfile  $W/slapd.args
modulepath /usr/lib/ldap
moduleload back_mdb
moduleload memberof
database  mdb
maxsize   104857600
suffix    ""
rootdn    "cn=admin,dc=example,dc=local"
rootpw    secret
directory $W/data
index     objectClass,sAMAccountName,memberOf eq
access to attrs=userPassword by self write by anonymous auth by * none
access to * by self write by users read by anonymous read
overlay   memberof
memberof-group-oc    group
memberof-member-ad   member
memberof-memberof-ad memberOf
memberof-refint      TRUE
CONF
slaptest -f "$W/slapd.conf" -u >/dev/null 2>&1 || { slaptest -f "$W/slapd.conf" -u; exit 1; }
/usr/sbin/slapd -h "ldap://127.0.0.1:$PORT/" -f "$W/slapd.conf"
i=0; until ldapwhoami -x -H "ldap://127.0.0.1:$PORT" >/dev/null 2>&1; do
  i=$((i+1)); [ $i -lt 100 ] || { echo "slapd did not come up" >&2; exit 1; }; sleep 0.1; done
for f in "$HERE/seed.ldif" "$@"; do
  ldapadd -x -H "ldap://127.0.0.1:$PORT" -D "cn=admin,dc=example,dc=local" -w secret -f "$f" >/dev/null
done
echo "slapd pid $(cat "$W/slapd.pid") on ldap://127.0.0.1:$PORT"
