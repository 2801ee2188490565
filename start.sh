#!/bin/bash
# Starts the game-server stand-in on 127.0.0.1 in the background, unless one already answers on the
# port, then the client (Start) on the same port. The server stays up for later starts (it keeps its
# players in memory, so the next start logs in as the same player; its log is in
# ${TMPDIR:-/tmp}/millennium-server-PORT.log). Usage: ./start.sh [port]   (default 7777)
# Lines typed go to the game's debug console; Ctrl+C ends the client.
set -e
cd "$(dirname "$0")"
PORT="${1:-7777}"
# The chat server (prosody on 127.0.0.1:5222, installed if missing; it stays up for later starts).
bash chat/start.sh
dotnet build stubs/GameServer -v q -nologo
dotnet build Start -v q -nologo
# The server answers the version check with the protobuf version the client's settings hold.
VERSION="$(sed -n 's/.*"ProtobufVersion": *"\([^"]*\)".*/\1/p' Data/Resources/Systems.prefab | head -n 1)"
if ! (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null; then
	nohup dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll --port "$PORT" ${VERSION:+--proto-version "$VERSION"} \
		>"${TMPDIR:-/tmp}/millennium-server-$PORT.log" 2>&1 &
	SERVER=$!
	until (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null; do
		kill -0 $SERVER 2>/dev/null || exit 1
		sleep 0.2
	done
fi
dotnet Start/bin/Debug/net10.0/Start.dll --port "$PORT"
