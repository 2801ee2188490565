/*
 * Sends the current localization language to the server and, when that succeeds, registers push
 * notifications again for the new language. The language code is split into language and country
 * parts for the request. A server error opens an error dialog and throws a CommandException.
 */
namespace ElroRia.Millennium
{
    using PELSALIA.Millennium;

    using ElroRia.Moonshots.Millenium.Network.Exceptions;
    using ElroRia.Millenium.Network.Utils;

    using Moonshots.CoreNetwork;
    using Moonshots.CoreTracking;
    using Moonshots.Shared;

    using Com.Elroria.Millennium.Protobuf.Account;
    using Com.Elroria.Millennium.Protobuf;

    /// <summary>
    /// Command to change the language.
    /// Depends on <see cref="ChangeLanguageResponse"/>.
    /// </summary>
    public class ChangeLanguageCommand : ClientServerCommand<ChangeLanguageRequest, ChangeLanguageResponse>
    {
        public ChangeLanguageCommand() : base((int)GameCommands.ChangeLanguage)
        {
            var language = Systems.Get<LocalizationSystem>().CurrentLanguage;
            // A code such as "en-US" gives language "en" and country "US"; "fr" has no second
            // part, so the country comes from TrackingInfoHelper.GetCountry().
            var splitStrings = language.Split('-');
            
            Request.Language = splitStrings.Length > 0 ? splitStrings[0] : TrackingInfoHelper.SystemLanguage();
            Request.Country = splitStrings.Length > 1 ? splitStrings[1] : TrackingInfoHelper.GetCountry();
        }

        public override void ProcessResponse(ChangeLanguageResponse response)
        {
            if (response.Error != null)
            {
                // The dialog is opened before the throw, because code after the throw would not
                // run.
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }

            // Registration uses the player's id and the lowercased game language, so notifications
            // follow the newly chosen language.
            Systems.Get<CoreNotificationSystem>()
                .ReregisterForPushNotifications(
                    Systems.Get<AccountSystem>().PlayerId.ToString(),
                    new []
                        {
                            TrackingInfoHelper.GameLanguage().ToLowerInvariant()
                        });
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
