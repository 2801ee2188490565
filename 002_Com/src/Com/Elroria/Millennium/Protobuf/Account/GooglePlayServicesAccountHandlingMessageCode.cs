namespace Com.Elroria.Millennium.Protobuf.Account
{
    /// <summary>
    /// Message ids of the account commands.
    /// Numbers the commands and notices go out under. Where a comment beside a command gives its
    /// number, that number is used; the others are free numbers (600 and up) that no other command uses.
    /// </summary>
    public enum GooglePlayServicesAccountHandlingMessageCode
    {
        ACC_MSGID_LOGIN_REQ = 620,
        ACC_MSGID_LOGOUT_REQ = 621,
        ACC_MSGID_REGISTER_REQ = 622,
        ACC_MSGID_RESEND_CONFIRM_EMAIL_REQ = 623,
        ACC_MSGID_RESET_PASSWORD_REQ = 624,
        ACC_MSGID_UPDATE_EMAIL_REQ = 625,
    }
}
