#!/usr/bin/env bash
# Starts the booking server stand-in and the Outlook stand-in (stubs/OutlookHost) with the
# add-in loaded; the server stops when the Outlook window is closed.
#   ./run.sh [OutlookHost options: --account ADDRESS --exchange ADDRESS]
#   MAIL_DIR  the folder where the server "sends" its mails and the Inbox reads them
#             (default /tmp/outlookaddin2-mail)
set -euo pipefail
cd "$(dirname "$0")"
MAIL_DIR="${MAIL_DIR:-/tmp/outlookaddin2-mail}"

dotnet build OutlookAddIn2.sln -v q -nologo
mkdir -p "$MAIL_DIR"

mono stubs/BookingServer/bin/Debug/net48/BookingServer.exe --url http://127.0.0.1:8080/ --mail-dir "$MAIL_DIR" &
SERVER_PID=$!
trap 'kill "$SERVER_PID" 2>/dev/null || true' EXIT
sleep 1

HOST=(mono stubs/OutlookHost/bin/Debug/net48/OutlookHost.exe --mail-dir "$MAIL_DIR" "$@")
if [ -n "${DISPLAY:-}" ]; then
    "${HOST[@]}"
else
    xvfb-run -a -s "-screen 0 1280x900x24" "${HOST[@]}"
fi
