/*
 * Chat channel kinds: global chat is 0, alliance chat is 1.
 */
namespace ElroRia.Millenium.Chat.Widgets
{
    public enum ChatChannelType
    {
        GlobaleChat = 0x0,
        AllianceChat = 0x1,
    }
}
