-- The chat server of a local run: prosody, reached only on 127.0.0.1. Its folder comes from the
-- start script, which writes @CHAT_DIR@ in (CHAT_DIR, /tmp/millennium-chat unless set). Accounts are made by the game server stand-in
-- when a client's chat login is refused (the chat registration check), as the game's server does.
local dir = "@CHAT_DIR@"

data_path = dir .. "/data"
pidfile = dir .. "/prosody.pid"
log = { info = dir .. "/prosody.log" }
daemonize = false

interfaces = { "127.0.0.1" }
c2s_ports = { 5222 }
s2s_ports = { }
http_ports = { }
https_ports = { }

modules_enabled = { "saslauth", "disco", "ping" }
modules_disabled = { "s2s", "tls" }

-- Loopback only: no certificates, plain login over the local connection.
c2s_require_encryption = false
allow_unencrypted_plain_auth = true
authentication = "internal_hashed"
storage = "internal"

VirtualHost "millennium.local"

Component "conference.millennium.local" "muc"
	muc_room_locking = false
	restrict_room_creation = false
	-- Occupants see each other's login (the player id), which the game reads as the sender's id.
	muc_room_default_public_jids = true
	-- Rooms outlive their last occupant, so a player entering later gets the history the game asks for.
	muc_room_default_persistent = true
