#!/usr/bin/env bash
# Installs prosody (Debian's package) if it is missing and starts it in the background with the
# project's config (chat/prosody.cfg.lua, its folder written in) on 127.0.0.1:5222, unless it already answers there.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
export CHAT_DIR="${CHAT_DIR:-/tmp/millennium-chat}"
if ! command -v prosody >/dev/null; then
	apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq --no-install-recommends prosody >/dev/null
fi
if (exec 3<>/dev/tcp/127.0.0.1/5222) 2>/dev/null; then
	exit 0
fi
mkdir -p "$CHAT_DIR/data" "$CHAT_DIR/certs"
sed "s#@CHAT_DIR@#$CHAT_DIR#" "$here/prosody.cfg.lua" >"$CHAT_DIR/prosody.cfg.lua"
# prosody runs as its own user (the package makes it), never as root.
run=()
[ "$(id -u)" = 0 ] && { chown -R prosody: "$CHAT_DIR"; run=(runuser -u prosody --); }
nohup "${run[@]}" prosody --config "$CHAT_DIR/prosody.cfg.lua" -F >"$CHAT_DIR/stdout.log" 2>&1 &
for i in $(seq 1 50); do
	(exec 3<>/dev/tcp/127.0.0.1/5222) 2>/dev/null && exit 0
	sleep 0.2
done
echo "the chat server did not start; see $CHAT_DIR" >&2
exit 1
