/*
 * Which side of a notice a participant is on; None is 0.
 */
namespace ElroRia.Millenium.Mail.Config
{
    public enum NoticeParticipantType
    {
        None = 0x0,
        Target = 0x1,
        Issuer = 0x2,
    }
}
