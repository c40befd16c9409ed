#!/usr/bin/env bash
# Shared setup of test.sh and start.sh: installs what is missing, starts PostgreSQL on 127.0.0.1,
# creates the role and the program's database with its schema, and builds Enterprise.sln.
set -euo pipefail
cd "$(dirname "${BASH_SOURCE[0]}")"

SUDO=""
[ "$(id -u)" -eq 0 ] || SUDO="sudo"

need=""
command -v mono >/dev/null 2>&1 || need="$need mono-devel"
[ -e /usr/lib/mono/4.5/System.Windows.Forms.dll ] || need="$need libmono-system-windows-forms4.0-cil"
command -v xvfb-run >/dev/null 2>&1 || need="$need xvfb"
command -v xauth >/dev/null 2>&1 || need="$need xauth"
command -v pg_ctlcluster >/dev/null 2>&1 || need="$need postgresql"
command -v lpadmin >/dev/null 2>&1 || need="$need cups cups-client"
[ -d /usr/share/fonts/truetype/tlwg ] || need="$need fonts-thai-tlwg"
if [ -n "$need" ]; then
    $SUDO apt-get update -q
    DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y -q $need
fi

# Mono's PrintDocument needs an installed printer: a CUPS queue "erp_file" that prints to /dev/null.
if ! lpstat -p erp_file >/dev/null 2>&1; then
    $SUDO sed -i 's/^#\?FileDevice.*/FileDevice Yes/' /etc/cups/cups-files.conf
    grep -q '^FileDevice Yes' /etc/cups/cups-files.conf || echo 'FileDevice Yes' | $SUDO tee -a /etc/cups/cups-files.conf >/dev/null
    $SUDO service cups restart >/dev/null
    for i in $(seq 1 30); do lpstat -r >/dev/null 2>&1 && break; sleep 1; done
    $SUDO lpadmin -p erp_file -E -v file:///dev/null
    $SUDO lpadmin -d erp_file
fi

ERP_DB_USER="${ERP_DB_USER:-erp}"
ERP_DB_PASSWORD="${ERP_DB_PASSWORD:-erp}"
ERP_DATABASE="${ERP_DATABASE:-erp}"

$SUDO service postgresql start >/dev/null
for i in $(seq 1 30); do
    $SUDO su postgres -c "psql -qtAc 'select 1'" >/dev/null 2>&1 && break
    sleep 1
done
psql_admin() { $SUDO su postgres -c "psql -v ON_ERROR_STOP=1 -qtA $*"; }
if [ "$(psql_admin "-c \"select 1 from pg_roles where rolname='$ERP_DB_USER'\"")" != "1" ]; then
    psql_admin "-c \"create role $ERP_DB_USER login createdb password '$ERP_DB_PASSWORD'\""
fi
# Tests drop their databases "with (force)": the role may end the other sessions there (autovacuum).
psql_admin "-c \"grant pg_signal_backend to $ERP_DB_USER\""
# The branch sync (008) creates its functions and tables and hands them to role postgres
# ("alter ... owner to postgres"): the role may do that as a member of postgres.
psql_admin "-c \"grant postgres to $ERP_DB_USER\""
if [ "$(psql_admin "-c \"select 1 from pg_database where datname='$ERP_DATABASE'\"")" != "1" ]; then
    psql_admin "-c \"create database $ERP_DATABASE owner $ERP_DB_USER\""
    PGPASSWORD="$ERP_DB_PASSWORD" psql -h 127.0.0.1 -U "$ERP_DB_USER" -d "$ERP_DATABASE" -v ON_ERROR_STOP=1 -q -f 000_ErpMain/schema.sql
fi

export MONO_IOMAP=all
dotnet build Enterprise.sln -c Release -nologo -v q
