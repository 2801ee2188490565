/*
 * Groups shared constants in nested static classes: fixed mock identifiers, storage key strings
 * and UI layout numbers. All are const, so their values are copied into every calling assembly at
 * build time.
 */
using System;

namespace ElroRia.Millenium.Commons
{
    public static class MillenniumConstants
    {
        public static class MockResponses
        {
            /// <summary>
            /// The mock player ID and base ID share the value 5.
            /// </summary>
            public const long EXPECTED_PLAYER_ID = 5L;
            public const string EXPECTED_PLAYER_NAME = "Testplayer.100001";

            public const long EXPECTED_BASE_ID = 5L;
        }

        /// <summary>
        /// The key strings follow no single pattern: some equal the constant's name and some do
        /// not. Each must therefore be used through its constant and not rebuilt from its name.
        /// </summary>
        public static class SaveKeys
        {
            public const string PLAYER_NAME = "PlayerName";
            public const string PLAYER_EMAIL = "PLAYER_EMAIL_SAVE_KEY";
            /// <summary>
            /// Marked obsolete with a warning only, so existing references still build.
            /// </summary>
            [Obsolete("Not storing the user's password on the client anymore")] public const string PLAYER_KEY = "PlayerKey";
            public const string SESSION_AUTH_TOKEN = "SessionAuthToken";
            public const string PLAYER_ID = "PlayerId";
            public const string PLAYER_SESSIONS = "PlayerSessions";
            public const string CLIENT_VERSION = "ClientVersion";
            public const string PLAYER_PROFILE = "PlayerProfile";
            public const string FIRST_TIME_EXPERIENCE = "FirstTimeExperienceDone";
            public const string VERSION_CHECK_COMMAND_CHEAT_SAVE_KEY = "VERSION_CHECK_COMMAND_CHEAT_SAVE_KEY";
            public const string HAS_SEEN_DANGEROUS_MARCH_DIALOG = "HasSeenDangerousMarchDialog";
            public const string HAS_RATED_APP = "HasRatedApp";
            public const string EVENT_BUTTON_ACTIVATION_TIMESTAMP = "EventButtonActivationTimestamp";
            public const string GATEWAY_DATA_SAVE_KEY = "GATEWAY_DATA_SAVE_KEY";
        }

        public static class Ui
        {
            public const int ENTRY_LIST_BOTTOM_PADDING = 50;
            public const int ENTRY_LIST_SPACING = 10;
            public const float UI_UPDATE_FREQUENCY = 1.0f;
            public const int MAX_RAYCAST_HIT_COUNT = 10;
            public const float VIEWPORT_SIZE_FALLBACK = 10;
        }
    }
}
