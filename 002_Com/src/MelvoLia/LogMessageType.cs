/*
 * Flag set of log categories, one bit per category from bit 0 through bit 26, combinable with
 * bitwise OR.
 */
using System;

namespace MelvoLia
{
    [Flags]
    public enum LogMessageType
    {
        /// <summary>
        /// int.MaxValue sets all 31 non-sign bits, so GENERIC overlaps every category: GENERIC
        /// &amp; TRACKING gives TRACKING, 512, yet TRACKING.HasFlag(GENERIC) is false.
        /// </summary>
        GENERIC         = int.MaxValue,

        NETWORK         = 1<<0,
        DATA            = 1<<1,
        SPLIT_RUN       = 1<<2,
        UI              = 1<<3,
        LOCALIZATION    = 1<<4,
        AUDIO           = 1<<5,
        BI              = 1<<6,
        TUTORIAL        = 1<<7,
        STARTUP         = 1<<8,
        TRACKING        = 1<<9,
        PERFORMANCE     = 1<<10,
        ASSET_BUNDLE    = 1<<11,
        PRESENTATION    = 1<<12,
        SYSTEMS         = 1<<13,
        FACEBOOK        = 1<<14,
        SHOP            = 1<<15,
        ANALYTICS       = 1<<16,
        PAYMENT         = 1<<17,
        OFFERS          = 1<<18,
        SPREADSHEET     = 1<<19,
        NOTIFICATIONS   = 1<<20,
        TO_IMPLEMENT    = 1<<21,
        MONITORING      = 1<<22,
        ALLIANCE        = 1<<23,
        APPSFLYER       = 1<<24,
        GUIDANCE        = 1<<25,
        /// <summary>
        /// 1&lt;&lt;26 is 67108864, the highest single bit among the named categories.
        /// </summary>
        UNKNOWN         = 1<<26
    }
}
