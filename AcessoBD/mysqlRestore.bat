#!/bin/sh
# Linux form of the restore script: mysqlRestore.bat <server> <port> <user> <pwd> <db> "<file with spaces as [SPACE]>"
HOST=$(printf '%s' "$1" | tr -d '"')
PORT=$(printf '%s' "$2" | tr -d '"')
DBUSER=$(printf '%s' "$3" | tr -d '"')
PWD_DB=$(printf '%s' "$4" | tr -d '"')
DB=$(printf '%s' "$5" | tr -d '"')
FILE=$(printf '%s' "$6" | tr -d '"' | sed 's/\[SPACE\]/ /g')

# The code builds the path with a backslash (Directory.GetCurrentDirectory() + "\source.sql").
if [ ! -f "$FILE" ]; then
    FILE=$(printf '%s' "$FILE" | tr '\\' '/')
fi

mysql -h "$HOST" -P "$PORT" -u "$DBUSER" -p"$PWD_DB" --default-character-set=utf8mb4 \
    -e "CREATE DATABASE IF NOT EXISTS \`$DB\` CHARACTER SET utf8mb4" || exit 1
mysql -h "$HOST" -P "$PORT" -u "$DBUSER" -p"$PWD_DB" --default-character-set=utf8mb4 "$DB" < "$FILE"
