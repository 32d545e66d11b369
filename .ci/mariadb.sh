#!/bin/sh
# Configures and starts MariaDB the way the code needs it (port 3366, lower_case_table_names=1,
# non-strict sql_mode, utf8mb4, root account with the password clsAcessoDados.cs uses).
# Idempotent: a second run with the server already up only re-applies the root account.
set -e

CNF=/etc/mysql/mariadb.conf.d/99-weltalor.cnf
DATADIR=/var/lib/mysql
ROOTPW='<ROOT_PASSWORD>'

mkdir -p /etc/mysql/mariadb.conf.d
cat > "$CNF" <<'CNFEOF'
[mysqld]
port = 3366
bind-address = 127.0.0.1
lower_case_table_names = 1
sql_mode = NO_ENGINE_SUBSTITUTION
character-set-server = utf8mb4
collation-server = utf8mb4_general_ci

[client]
port = 3366
default-character-set = utf8mb4
CNFEOF

mkdir -p /run/mysqld
chown mysql:mysql /run/mysqld

# Runs SQL as root: first through the unix socket without password (fresh datadir), then with
# the password (account already set by an earlier run).
rootsql() {
    mysql -uroot --protocol=socket -e "$1" 2>/dev/null || mysql -uroot -p"$ROOTPW" --protocol=socket -e "$1"
}

alive() {
    mysqladmin --protocol=socket ping >/dev/null 2>&1
}

wait_up() {
    i=0
    while ! alive; do
        i=$((i + 1))
        if [ "$i" -gt 60 ]; then
            echo "mariadb.sh: server did not answer ping in 60 s" >&2
            exit 1
        fi
        sleep 1
    done
}

wait_down() {
    i=0
    while alive; do
        i=$((i + 1))
        if [ "$i" -gt 60 ]; then
            echo "mariadb.sh: server did not stop in 60 s" >&2
            exit 1
        fi
        sleep 1
    done
}

start() {
    (mysqld_safe --user=mysql >/dev/null 2>&1 &)
    wait_up
}

init_datadir() {
    rm -rf "${DATADIR:?}"/*
    mkdir -p "$DATADIR"
    chown mysql:mysql "$DATADIR"
    mariadb-install-db --user=mysql --datadir="$DATADIR" >/dev/null 2>&1
    touch "$DATADIR/.weltalor-lctn1"
}

# lower_case_table_names must be set before the datadir is initialised: a datadir without our
# marker was made by the package install and is wiped and made again.
if alive; then
    LCTN=$(rootsql "SELECT @@lower_case_table_names" | tail -n 1)
    if [ "$LCTN" != "1" ] || [ ! -f "$DATADIR/.weltalor-lctn1" ]; then
        mysqladmin --protocol=socket -uroot -p"$ROOTPW" shutdown 2>/dev/null || mysqladmin --protocol=socket -uroot shutdown
        wait_down
        init_datadir
        start
    fi
else
    if [ ! -f "$DATADIR/.weltalor-lctn1" ]; then
        init_datadir
    fi
    start
fi

rootsql "
DROP USER IF EXISTS ''@'localhost';
DROP USER IF EXISTS ''@'$(hostname)';
CREATE USER IF NOT EXISTS 'root'@'localhost';
CREATE USER IF NOT EXISTS 'root'@'%';
CREATE USER IF NOT EXISTS 'root'@'127.0.0.1';
ALTER USER 'root'@'localhost' IDENTIFIED VIA mysql_native_password USING PASSWORD('$ROOTPW');
ALTER USER 'root'@'%' IDENTIFIED VIA mysql_native_password USING PASSWORD('$ROOTPW');
ALTER USER 'root'@'127.0.0.1' IDENTIFIED VIA mysql_native_password USING PASSWORD('$ROOTPW');
GRANT ALL PRIVILEGES ON *.* TO 'root'@'localhost' WITH GRANT OPTION;
GRANT ALL PRIVILEGES ON *.* TO 'root'@'%' WITH GRANT OPTION;
GRANT ALL PRIVILEGES ON *.* TO 'root'@'127.0.0.1' WITH GRANT OPTION;
FLUSH PRIVILEGES;
"

mysql -uroot -p"$ROOTPW" -h 127.0.0.1 -P 3366 -e "SELECT 1" >/dev/null
echo "mariadb.sh: MariaDB up on 127.0.0.1:3366"
