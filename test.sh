#!/bin/bash
# Prepares PostgreSQL, builds, runs the program and checks what it left.
command -v pg_ctlcluster >/dev/null || { apt-get update && apt-get install -y postgresql; } || exit 1
pg_isready -q || rm -f /run/postgresql/.s*lock
pg_ctlcluster 15 main start
sql() { runuser -u postgres -- psql -qtAc "$1"; }
sql "ALTER ROLE postgres PASSWORD 'postgres'; CREATE TABLE IF NOT EXISTS configs (nome text, valor text); DELETE FROM configs" || exit 1
dotnet build src -nologo -v q || exit 1
b=src/bin/Debug/net10.0
cp src/conexao_db.ini $b
p=0 f=0
check() { [ "$2" = "$3" ] && p=$((p+1)) || { f=$((f+1)); echo "FAIL $1: $2"; }; }
run() { dotnet $b/AtualizaMelvodexNet.dll; }
run
check insert "$(sql 'SELECT * FROM configs')" "EQUIP_MELVODEX|True"
sql "UPDATE configs SET valor = 'False'"
run
check rerun "$(sql 'SELECT * FROM configs')" "EQUIP_MELVODEX|False"
sql "DELETE FROM configs"
rm -f $b/conexao_db.ini $b/Log-Erros.txt
run
check log "$(sql 'SELECT count(*) FROM configs') $(head -1 $b/Log-Erros.txt) $(grep -c conexao_db.ini $b/Log-Erros.txt)" "0 ------------------------------ 1"
echo "$p passed, $f failed"
[ $f = 0 ]
