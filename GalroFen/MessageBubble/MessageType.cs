using System;

namespace GalroFen.MessageBubble
{
    // Flags denoting select types of messages.
    [Flags]
    public enum MessageType
    {
        /// <summary>
        /// The values are powers of two so that types combine. None is zero and never matches in a
        /// mask test.
        /// </summary>
        None            = 0,
        SoftwareUpdates = 1,
        NewLicense      = 2,
        News            = 4,
        Events          = 8,
        TechTips        = 16
    }
}
