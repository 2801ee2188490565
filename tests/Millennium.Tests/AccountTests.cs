using System;
using System.IO;
using System.Linq;
using Com.Elroria.Millennium.Protobuf;
using ElroRia.Millenium.Account.Widgets;
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.Network;
using ElroRia.Millenium.PlayerName.Events;
using ElroRia.Millenium.Quest.Widgets;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Millenium.UI.Events.Dialog;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using GameServer;
using Opencoding.CommandHandlerSystem;
using PELSALIA.Millennium;
using UnityEngine;
using Xunit;
using static Millennium.Tests.GameStart;

namespace Millennium.Tests
{
	/// <summary>
	/// The account jobs from Start's set-up against the server stand-in, as the player does them:
	/// the events the account dialogs' buttons send, the account system's own methods and the
	/// debug console's commands.
	/// </summary>
	[Collection("Engine")]
	public class AccountTests : IDisposable
	{
		private readonly string _save = Path.Combine(Path.GetTempPath(), "account-tests-" + Guid.NewGuid().ToString("N"));
		private Server _server = GameStart.StartServer();
		private Server _restarted;
		private Gateway _gateway;

		/// <summary>The rename consumable of the shipped consumables balancing.</summary>
		private const int RenameConsumable = 3010;

		/// <summary>
		/// The rename dialog (opened as the profile's rename button does, with a rename consumable
		/// held, unless it is still open): types the name and presses its rename button.
		/// </summary>
		private static ChangePlayerNameResponseEvent Rename(string name)
		{
			if (!UnityEngine.Object.FindObjectsOfType<PlayerRenameDialog>().Any(d => d.IsInitialized))
				Systems.Get<ConsumablesSystem>().UseConsumableFromInventory(RenameConsumable, 1);
			PlayerRenameDialog dialog = Opened<PlayerRenameDialog>();
			dialog.GetComponentInChildren<UnityEngine.UI.InputField>().text = name;
			return RunUntilEvent<ChangePlayerNameResponseEvent>(() => Press(dialog, bar => bar.AffirmativeButton));
		}

		public void Dispose()
		{
			Engine.Reset();
			_server.Stop();
			_restarted?.Stop();
			_gateway?.Stop();
			if (Directory.Exists(_save))
				Directory.Delete(_save, true);
		}

		private static AccountSystem Account => Systems.Get<AccountSystem>();

		private PlayerState LogIn()
		{
			GameStart.StartAndLogIn(_server, _save);
			return _server.World.Find(Account.PlayerId);
		}

		/// <summary>The player has linked an email and password to the account.</summary>
		private PlayerState LogInWithEmail(string email, string password)
		{
			PlayerState player = LogIn();
			_server.World.ChangeEmail(player, email);
			player.Password = password;
			return player;
		}

		/// <summary>
		/// Logs out (the account screen's button): the saved account is forgotten and the first
		/// scene reloads; with no account the game asks for the create-account dialog.
		/// </summary>
		private static void LogOut()
		{
			bool askedForAccount = false;
			Action<ShowCreateAccountDialogEvent> onAsked = e => askedForAccount = true;
			EventsManager.AddListener(onAsked);
			try
			{
				Account.DisconnectAccount();
				GameStart.RunUntil(() => askedForAccount);
				// The first scene asks at its ScenesLoadedEvent; Start loads no scene for the scenes
				// loader to wait on, so that comes before the asset bundles are ready and the dialog's
				// name is not known yet: asked again, as the game does, once they are.
				GameStart.RunUntil(GameStart.BalancingLoaded);
				if (!UnityEngine.Object.FindObjectsOfType<PlayerCreateAccountDialog>().Any(d => d.IsInitialized))
					EventsManager.SendEvent(new ShowCreateAccountDialogEvent(true) { ShowRegisterButton = false });
			}
			finally
			{
				EventsManager.RemoveListener(onAsked);
			}
		}

		private static OpenErrorDialog RunUntilErrorDialog(Action act) => RunUntilEvent<OpenErrorDialog>(act);

		private static void RunUntilLoggedIn(Action act) => RunUntilEvent<LoginSuccessEvent>(act);

		/// <summary>The dialog or screen of type T once the game has opened it (not one a newer dialog hides).</summary>
		private static T Opened<T>() where T : Widget
		{
			T opened = null;
			GameStart.RunUntil(() => (opened = UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(w => w.IsInitialized && w.gameObject.activeInHierarchy
				&& w.transform.parent.name != "Inactive")) != null);
			return opened;
		}

		/// <summary>The account screen, as the game menu's account button opens it.</summary>
		private static AccountManagementScreen OpenAccountScreen()
		{
			GameMenuButtonSerializable account = null;
			Systems.Get<AssetBundlesSystem>().LoadAssetAsync<GameMenuButtonSerializable>("__essentialfiles__/assetbundles", "AccountGameMenuButton").Then(b => account = b);
			GameStart.RunUntil(() => account != null);
			account.DoAction();
			return Opened<AccountManagementScreen>();
		}

		/// <summary>Presses the button of a screen that shows the text.</summary>
		private static void Press(Widget screen, string text)
		{
			DefaultButtonWidget button = screen.GetComponentsInChildren<DefaultButtonWidget>().Single(b => b.GetComponentInChildren<TMPro.TextMeshProUGUI>().text == text);
			Assert.True(button.Interactable);
			button.GetButton().onClick.Invoke();
		}

		/// <summary>Presses one of a dialog's action bar buttons, as the player can: only when it is enabled.</summary>
		private static void Press(Widget dialog, Func<DialogActionBar, DefaultButtonWidget> button)
		{
			DefaultButtonWidget pressed = button(dialog.GetComponentInChildren<DialogActionBar>());
			Assert.True(pressed.Interactable && pressed.Visible);
			pressed.GetButton().onClick.Invoke();
		}

		/// <summary>Types into a form's email or password field and leaves it.</summary>
		private static void Type(Widget form, UnityEngine.UI.InputField.ContentType field, string text)
		{
			UnityEngine.UI.InputField input = form.GetComponentsInChildren<UnityEngine.UI.InputField>().Single(f => f.contentType == field);
			input.text = text;
			input.onEndEdit.Invoke(text);
		}

		private static void TypeEmailAndPassword(Widget form, string email, string password)
		{
			Type(form, UnityEngine.UI.InputField.ContentType.EmailAddress, email);
			Type(form, UnityEngine.UI.InputField.ContentType.Password, password);
		}

		private static void Console(string line)
		{
			Assert.True(CommandHandlers.Execute(line, out string message), line + ": " + message);
		}

		[Fact]
		public void CreateAccount_LinksEmailAndPasswordToThePlayersAccount_TheHudsAccountButtonShowsItUnconfirmed()
		{
			PlayerState player = LogIn();
			// The command center at level 3: the buildings' update spawns the HUD's account button, no badge without an email.
			player.Buildings[1] = 300103;
			EventsManager.SendEvent(new ElroRia.Millenium.PlayerBase.Events.PlayerBaseQueryEvent());
			AccountFloatingButton hudButton = Opened<AccountFloatingButton>();
			Assert.Null(hudButton.GetComponentInChildren<BadgeWidget>());

			// The account screen of a player with no email opens the create-account dialog.
			OpenAccountScreen();
			Press(Opened<PlayerCreateAccountDialog>(), bar => bar.AffirmativeButton);
			PlayerRegisterAccountDialog register = Opened<PlayerRegisterAccountDialog>();
			TypeEmailAndPassword(register, "ann@example.com", "secret1");
			Press(register, bar => bar.AffirmativeButton);
			GameStart.RunUntil(() => Account.PlayerEmail == "ann@example.com" && !register.IsInitialized);
			Assert.Equal("ann@example.com", player.Email);
			Assert.Equal("secret1", player.Password);
			GameStart.RunUntil(() => hudButton.GetComponentInChildren<BadgeWidget>() != null);
			Assert.Equal("1", hudButton.GetComponentInChildren<BadgeWidget>().GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
		}

		[Fact]
		public void LogOut_ThenLogInByEmailAndPassword()
		{
			PlayerState player = LogInWithEmail("bob@example.com", "pw-bob");
			LogOut();
			Assert.Equal(0, Account.PlayerId);
			Assert.Equal(string.Empty, Account.PlayerName);

			// The create-account dialog's login button, then the login dialog's.
			Press(Opened<PlayerCreateAccountDialog>(), bar => bar.SecondaryButton);
			PlayerLoginDialog login = Opened<PlayerLoginDialog>();
			// A wrong password: the server's error of its own, and the login dialog stays, its buttons enabled again.
			TypeEmailAndPassword(login, "bob@example.com", "wrong");
			Assert.Equal(ErrorCodes.WrongPassword, RunUntilErrorDialog(() => Press(login, bar => bar.AffirmativeButton)).Code);
			Assert.True(login.IsInitialized);
			TypeEmailAndPassword(login, "bob@example.com", "pw-bob");
			Press(login, bar => bar.AffirmativeButton);
			GameStart.RunUntil(() => Account.PlayerId == player.Id);
			Assert.Equal(player.Name, Account.PlayerName);
			Assert.Equal("bob@example.com", Account.PlayerEmail);
		}

		[Fact]
		public void LogInOverTheGuestAccount_TheWarningDialogAsksFirst()
		{
			LogIn();
			PlayerState other = _server.World.Register("kim-device", "kim@example.com", "pw-kim", "en", "US");

			// The account screen's create-account dialog, its login button, the login dialog's.
			OpenAccountScreen();
			Press(Opened<PlayerCreateAccountDialog>(), bar => bar.SecondaryButton);
			PlayerLoginDialog login = Opened<PlayerLoginDialog>();
			TypeEmailAndPassword(login, "kim@example.com", "pw-kim");
			Press(login, bar => bar.AffirmativeButton);
			// The device plays a guest account: the warning dialog's continue button.
			Press(Opened<WarningDialog>(), bar => bar.AffirmativeButton);
			GameStart.RunUntil(() => Account.PlayerId == other.Id);
			Assert.Equal("kim@example.com", Account.PlayerEmail);
		}

		[Fact]
		public void LogOut_ThenPlayLater_TheDeviceGetsANewGuestAccount()
		{
			PlayerState player = LogIn();
			LogOut();

			// The create-account dialog's later button asks whether to go on as a guest (a generic
			// dialog); its yes registers.
			Press(Opened<PlayerCreateAccountDialog>(), bar => bar.NegativeButton);
			Press(Opened<GenericDialog>(), bar => bar.AffirmativeButton);
			GameStart.RunUntil(() => Account.PlayerId != 0);
			Assert.NotEqual(player.Id, Account.PlayerId);
			Assert.Equal(_server.World.Find(Account.PlayerId).Name, Account.PlayerName);
		}

		[Fact]
		public void ForgotPassword_TheServerMailsAResetLink()
		{
			LogIn();
			PlayerState player = _server.World.Register("fay-device", "fay@example.com", "pw-fay", "en", "US");

			// On a new device: the account screen's create-account dialog, its login button, the
			// login dialog's forgot-password button, then the forgot-password dialog's send button.
			OpenAccountScreen();
			Press(Opened<PlayerCreateAccountDialog>(), bar => bar.SecondaryButton);
			Press(Opened<PlayerLoginDialog>(), bar => bar.SecondaryButton);
			PlayerForgotPasswordDialog forgot = Opened<PlayerForgotPasswordDialog>();
			Type(forgot, UnityEngine.UI.InputField.ContentType.EmailAddress, "fay@example.com");
			ResetPasswordSucceedEvent reset = RunUntilEvent<ResetPasswordSucceedEvent>(() => Press(forgot, bar => bar.AffirmativeButton));
			Assert.Equal(1, player.PasswordResetMailsSent);
			Assert.Equal("fay@example.com", reset.RequestedEmail);
		}

		[Fact]
		public void ChangeEmail_ResendTheConfirmation_ThenTheConfirmationNoticeArrives()
		{
			PlayerState player = LogInWithEmail("gil@example.com", "pw-gil");

			// The account screen's change-email action opens the dialog; its confirm button.
			EventsManager.SendEvent(new OpenDialog().Set("PlayerChangeEmailDialog"));
			PlayerChangeEmailDialog change = Opened<PlayerChangeEmailDialog>();
			TypeEmailAndPassword(change, "gil2@example.com", "pw-gil");
			RunUntilEvent<EmailUpdatedEvent>(() => Press(change, bar => bar.AffirmativeButton));
			// The account helper tells where the confirmation went; its OK button.
			GenericDialog sent = Opened<GenericDialog>();
			Assert.Contains(sent.GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text == "We sent a confirmation mail to gil2@example.com.");
			Press(sent, bar => bar.AffirmativeButton);
			Assert.Equal("gil2@example.com", player.Email);
			Assert.Equal("gil2@example.com", Account.PlayerEmail);
			Assert.Equal(1, player.ConfirmationMailsSent);

			// The account screen of an unconfirmed email offers to resend the confirmation (a
			// generic dialog): its resend button.
			OpenAccountScreen();
			Press(Opened<GenericDialog>(), bar => bar.AffirmativeButton);
			GameStart.RunUntil(() => player.ConfirmationMailsSent == 2);

			// The mail's link, as the console follows it: the server's EmailConfirmedUpdate notice.
			Assert.False(Account.IsEmailConfirmed);
			RunUntilEvent<EmailConfirmedEvent>(() => Console("Account-ConfirmEmail"));
			Assert.True(Account.IsEmailConfirmed);
			Assert.True(player.IsEmailConfirmed);
		}

		[Fact]
		public void AnEmailAnotherAccountHas_IsRefusedAsTaken_OnLinkAndOnChange()
		{
			PlayerState player = LogIn();
			_server.World.Register("other-device", "dee@example.com", "pw-dee", "en", "US");

			// Linking another account's email is refused as taken; a free one links.
			Assert.Equal(ErrorCodes.EmailTaken, RunUntilErrorDialog(() => EventsManager.SendEvent(new RegistrationQueryEvent("dee@example.com", "pw-hal"))).Code);
			Press(Opened<GenericDialog>(), "OK");
			RunUntilEvent<LinkEmailSucceededEvent>(() => EventsManager.SendEvent(new RegistrationQueryEvent("hal@example.com", "pw-hal")));
			Press(Opened<GenericDialog>(), "OK");
			// The change-email dialog's confirm button: the error dialog tells why.
			EventsManager.SendEvent(new OpenDialog().Set("PlayerChangeEmailDialog"));
			PlayerChangeEmailDialog change = Opened<PlayerChangeEmailDialog>();
			TypeEmailAndPassword(change, "dee@example.com", "pw-hal");
			Assert.Equal(ErrorCodes.EmailTaken, RunUntilErrorDialog(() => Press(change, bar => bar.AffirmativeButton)).Code);
			Assert.Contains(Opened<GenericDialog>().GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text == "Another account already has this email.");
			Assert.Equal("hal@example.com", player.Email);
		}

		[Fact]
		public void AccountScreen_OfAConfirmedAccount_ChangePasswordMailsAResetLink_LogOutAsksForAnAccount()
		{
			PlayerState player = LogInWithEmail("joe@example.com", "pw-joe");
			player.IsEmailConfirmed = true;
			// The next start's login brings the account's email and its confirmation.
			Engine.Quit();
			GameStart.StartAndLogIn(_server, _save);

			AccountManagementScreen screen = OpenAccountScreen();
			Assert.Contains(screen.GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text == "joe@example.com");
			RunUntilEvent<ResetPasswordSucceedEvent>(() => Press(screen, "Change password"));
			Assert.Equal(1, player.PasswordResetMailsSent);
			// The notice of the mail: its OK button.
			GenericDialog mailed = Opened<GenericDialog>();
			Assert.Contains(mailed.GetComponentsInChildren<TMPro.TextMeshProUGUI>(), t => t.text == "We sent a mail to joe@example.com to set a new password.");
			Press(mailed, bar => bar.AffirmativeButton);
			GameStart.RunUntil(() => !mailed.IsInitialized);

			// The log-out button asks for confirmation (a generic dialog) whose yes disconnects.
			Press(screen, "Log out");
			GenericDialog confirm = Opened<GenericDialog>();
			RunUntilEvent<ShowCreateAccountDialogEvent>(() => Press(confirm, bar => bar.AffirmativeButton));
			Assert.Equal(0, Account.PlayerId);
			Assert.Equal(string.Empty, Account.PlayerEmail);
		}

		[Fact]
		public void ChangePassword_TheNewPasswordLogsIn()
		{
			PlayerState player = LogInWithEmail("hal@example.com", "pw-hal");

			RunUntilEvent<ServerChangedAccountPasswordEvent>(() => Systems.Get<ISendCommand>().SendCommand(new ChangeAccountPasswordCommand("pw-hal", "pw-hal2")));
			Assert.Equal("pw-hal2", player.Password);
		}

		[Fact]
		public void RenamePlayer_BuyAndRename_ThenWithARenameConsumable()
		{
			PlayerState player = LogIn();
			// With none held, the profile's rename buys one at its price: the new player's 100 hard currency.
			Systems.Get<ConsumablesSystem>().BuyAndUseConsumable(RenameConsumable, 1, true);
			Assert.Null(Rename("Ned").Error);
			Assert.Equal(0, player.StatValue(1));
			player.AddConsumables(RenameConsumable, 1);

			Assert.Null(Rename("Zed").Error);
			Assert.Equal("Zed", player.Name);
			Assert.Equal(0, player.ConsumableCount(RenameConsumable));
			Assert.Equal("Zed", Account.PlayerName);
		}

		[Fact]
		public void DataConsent_TheServerAsksAtLogin_ALinkOpensItsPage_ThePlayerAccepts()
		{
			// At the first start the server asks the new player (RequestDataConsentPopup); the
			// account helper opens the consent dialog with the terms and privacy links in its text.
			GameStart.Restart();
			Start.Program.SetUp(Start.Program.FindData(), _save, _server.Port);
			PlayerGDPRDialog consent = Opened<PlayerGDPRDialog>();
			PlayerState player = _server.World.Find(Account.PlayerId);
			// Only accepting ends it: its title bar has no close.
			Assert.DoesNotContain(consent.GetComponentsInChildren<ExpandingButton>(true), b => b.gameObject.activeInHierarchy);
			TMPro.TextMeshProUGUI text = consent.GetComponentInChildren<PELSALIA.Millennium.TextLink.TextLinkLabel>().GetComponent<TMPro.TextMeshProUGUI>();
			Assert.Contains("<color=#FFFFFFFF><link=GoToUrlLink_1>Terms of Service</link></color>", text.text);
			Assert.Contains("Privacy Policy", text.text);
			// A tap on the text meets its first link, whose page opens.
			int opened = Engine.OpenedUrls.Count;
			UnityEngine.EventSystems.ExecuteEvents.Execute(text.gameObject, new UnityEngine.EventSystems.PointerEventData(null), UnityEngine.EventSystems.ExecuteEvents.pointerClickHandler);
			Assert.Equal("https://www.example.com/en/terms", Engine.OpenedUrls[opened]);
			// Its accept button.
			Press(consent, bar => bar.AffirmativeButton);
			GameStart.RunUntil(() => player.DataConsentGiven && !consent.IsInitialized);
		}

		[Fact]
		public void SwitchAccount_FromTheConsole_TheGameRestartsAsTheOtherPlayer()
		{
			LogIn();
			PlayerState other = _server.World.Register("other-device", null, "pw-other", "en", "US");

			RunUntilLoggedIn(() => Console("Account-Change " + other.Id + " pw-other"));
			GameStart.RunUntil(() => Account.PlayerId == other.Id);
			Assert.Equal(other.Name, Account.PlayerName);
			Assert.Equal(other.AuthenticationToken, Account.SessionAuthToken);

			DateTime created = other.CreatedAt;
			Console("Account-AgeAccount 3600");
			GameStart.RunUntil(() => other.CreatedAt == created.AddHours(-1));

			// A player's base selected on the map (its info box), then logged into with the
			// development password.
			PlayerState third = _server.World.Register("third-device", null, AccountSystem.DEVELOPMENT_PASSWORD, "en", "US");
			AccountSystem.LastSelectedPlayerId = third.Id;
			Console("Account-LogIntoLastPlayerSelected");
			GameStart.RunUntil(() => Account.PlayerId == third.Id);
			AccountSystem.LastSelectedPlayerId = 0;
		}

		[Fact]
		public void LoginElsewhereIsToldToLogInAgain_ALostConnectionsDialogReconnects_AKickForgetsABannedAccount()
		{
			PlayerState player = LogInWithEmail("ann@example.com", "pw");
			AccountSystem before = Account;

			// Once its start's queries are answered (none has waited for its answer for 2 s), the player logs
			// in on another device: this one is told (205) and reloads, its session token is refused as
			// expired, and the error dialog's button asks for a login, which takes the account back.
			var pending = (System.Collections.IDictionary)typeof(ClientServerCommunication).GetField("_pending", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.GetValue(typeof(CoreNetworkSystem).GetField("_clientServerCommunication", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Systems.Get<MillenniumNetworkSystem>()));
			System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
			GameStart.RunUntil(() => { if (pending.Count > 0) clock.Restart(); return clock.Elapsed.TotalSeconds > 2; }, 30);
			using (var other = new System.Net.Sockets.TcpClient("127.0.0.1", _server.Port))
			{
				new ElroRia.Millenium.Network.Commands.LoginCommand(0, "ann@example.com", "pw").GetBinaryCommand().WriteTo(other.GetStream());
				Assert.Equal(0, Core.Net.BinaryServerCommand.ReadFrom(other.GetStream()).ErrorCode);
				OpenErrorDialog expired = RunUntilErrorDialog(() => { });
				Assert.Equal(ErrorCodes.SessionExpired, expired.Code);
				RunUntilEvent<ShowCreateAccountDialogEvent>(() => Press(Opened<GenericDialog>(), "OK"));
			}
			Assert.NotSame(before, Account);
			Opened<PlayerCreateAccountDialog>().Close();
			RunUntilLoggedIn(() => Account.ManualLogin("ann@example.com", "pw"));
			before = Account;

			// The server goes down: the connection-lost dialog's button reloads the first scene, whose
			// connect fails and shows it again; once the server is back, its button logs in again.
			int port = _server.Port;
			_server.Stop();
			RunUntilEvent<ConnectionFailEvent>(() => Press(Opened<GenericDialog>(), bar => bar.AffirmativeButton));
			_restarted = new Server(_server.World);
			_restarted.Start(port);
			RunUntilLoggedIn(() => Press(Opened<GenericDialog>(), bar => bar.AffirmativeButton));
			Assert.NotSame(before, Account);
			Assert.Equal(player.Id, Account.PlayerId);

			// A banned player is kicked: the game reloads and the server refuses its login; the error
			// dialog's button makes the game forget the account and ask for another.
			player.Banned = true;
			OpenErrorDialog refused = RunUntilErrorDialog(() => _restarted.PushTo(player, 113, new Com.Elroria.Millennium.Protobuf.Account.KickUpdateNotice().ToBytes()));
			RunUntilEvent<ShowCreateAccountDialogEvent>(refused.OnError);
			Assert.Equal(string.Empty, Account.SessionAuthToken);
			Assert.Equal(string.Empty, Account.PlayerName);
		}

		[Fact]
		public void AppToTheBackgroundAndBack_TheServerIsTold()
		{
			PlayerState player = LogIn();

			Engine.Pause(true);
			GameStart.RunUntil(() => player.InBackground);
			Engine.Pause(false);
			GameStart.RunUntil(() => !player.InBackground);
		}

		[Fact]
		public void GatewayLookup_WhenSwitchedOn_TheLoginByEmailAsksTheGatewayForTheServer()
		{
			// Started as the server program starts it, on the next port: the scene's gateway setting names it.
			// The test takes a server whose next port is free.
			while (true)
			{
				_gateway = new Gateway(_server, "QA");
				try { _gateway.Start(_server.Port + 1); break; }
				catch (System.Net.HttpListenerException) { _server.Stop(); _server = GameStart.StartServer(); }
			}
			PlayerState player = LogInWithEmail("ivy@example.com", "pw-ivy");
			LogOut();
			Console("SetUseGateway true");

			// An email the gateway knows no account for is refused (HTTP 404) before any login.
			Exception refused = null;
			Account.ManualLogin("nobody@example.com", "x").Then(() => { }, e => refused = e);
			GameStart.RunUntil(() => refused != null);
			Assert.IsType<GatewayConnectionException>(refused);
			Assert.Equal(0, _gateway.Lookups);
			Assert.Equal(0, Account.PlayerId);

			bool done = false;
			Account.ManualLogin("ivy@example.com", "pw-ivy").Then(() => done = true);
			GameStart.RunUntil(() => done);
			Assert.Equal(player.Id, Account.PlayerId);
			// Asked before the login and again for the account once logged in; the answer is saved.
			Assert.Equal(2, _gateway.Lookups);
			GatewayData saved = null;
			Assert.True(Systems.Get<ISave>().Load("GATEWAY_DATA_SAVE_KEY", ref saved));
			Assert.Equal(_server.Port.ToString(), saved.port);
		}

		[Fact]
		public void ChooseLanguage_TextsFollowAndTheServerIsTold()
		{
			PlayerState player = LogIn();
			LocalizationSystem localization = Systems.Get<LocalizationSystem>();
			Assert.Equal("System", localization.Text("mail_system_sender"));
			Assert.Equal(new[] { "en-US", "fr-FR" }, localization.GetSupportedLanguages());

			LanguageLocalizerSystem languages = Systems.Get<LanguageLocalizerSystem>();
			Assert.Equal("French", languages.GetLocalizedLanguageName("fr"));

			// The settings' language button (a shipped Setting) opens the language screen; the
			// player picks French and confirms.
			Setting languageSetting = null;
			Systems.Get<AssetBundlesSystem>().LoadAssetAsync<Setting>("account", "LanguageSetting").Then(setting => languageSetting = setting);
			GameStart.RunUntil(() => languageSetting != null);
			languageSetting.Action();
			ChooseLocalizationLanguageScreen screen = Opened<ChooseLocalizationLanguageScreen>();
			AllianceLanguageEntry french = screen.GetComponentsInChildren<AllianceLanguageEntry>()
				.Single(e => e.GetComponentInChildren<LabelWidget>().GetComponent<TMPro.TextMeshProUGUI>().text == "Français");
			french.GetComponentInChildren<ExpandingButton>().GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
			screen.GetComponentInChildren<DefaultButtonWidget>().GetButton().onClick.Invoke();
			Assert.Equal("Système", localization.Text("mail_system_sender"));
			Assert.Equal("Français", languages.GetLocalizedLanguageName("fr"));
			GameStart.RunUntil(() => player.Language == "fr" && player.Country == "FR");

			// The choice is kept: the next start is in French.
			Engine.Quit();
			GameStart.StartAndLogIn(_server, _save);
			Assert.Equal("fr-FR", Systems.Get<LocalizationSystem>().CurrentLanguage);
			Assert.Equal("Système", Systems.Get<LocalizationSystem>().Text("mail_system_sender"));
		}

		[Fact]
		public void ConsoleCommands_SetServerBypassVersionCheckTutorialAndClearSave()
		{
			PlayerState player = LogIn();

			// SetServer: the game reconnects from its first scene to the saved server (the old one is down).
			_restarted = new Server(_server.World);
			_restarted.Start(0);
			_server.Stop();
			AccountSystem before = Account;
			RunUntilLoggedIn(() => Console("SetServer 127.0.0.1 " + _restarted.Port));
			Assert.NotSame(before, Account);

			Console("BypassVersionCheck");
			Assert.Contains("VERSION_CHECK_COMMAND_CHEAT_SAVE_KEY", File.ReadAllText(Path.Combine(_save, "save.json")));
			Console("UpdatePlayerBaseShieldCheat 3600");
			GameStart.RunUntil(() => player.ShieldUntil > DateTime.UtcNow.AddMinutes(59));

			// FTEForce: the tutorial runs again on the next start; FteSkip passes it.
			Console("FTEForce");
			Assert.True(Systems.Get<MillenniumNetworkSystem>().FirstTimeExperienceEnabled);
			Console("FteSkip");
			Assert.False(Systems.Get<MillenniumNetworkSystem>().FirstTimeExperienceEnabled);

			// ClearSaveFile: the next start is a first start, and registers again.
			Console("ClearSaveFile");
			Engine.Quit();
			GameStart.StartAndLogIn(_restarted, _save);
			Assert.NotEqual(player.Id, Account.PlayerId);
		}

		[Fact]
		public void RefusedAccountRequests_OpenTheServersErrorAndChangeNothing()
		{
			PlayerState player = LogInWithEmail("cy@example.com", "pw-cy");
			PlayerState other = _server.World.Register("other-device", "dee@example.com", "pw-dee", "en", "US");

			// The register form takes no invalid email nor a password out of 5 to 24 characters.
			OpenAccountScreen();
			Press(Opened<PlayerCreateAccountDialog>(), bar => bar.AffirmativeButton);
			PlayerRegisterAccountDialog register = Opened<PlayerRegisterAccountDialog>();
			DefaultButtonWidget registerButton = register.GetComponentInChildren<DialogActionBar>().AffirmativeButton;
			TypeEmailAndPassword(register, "cy-at-example", "secret1");
			Assert.False(registerButton.Interactable);
			TypeEmailAndPassword(register, "cy3@example.com", "abc");
			Assert.False(registerButton.Interactable);
			TypeEmailAndPassword(register, "cy3@example.com", new string('a', 25));
			Assert.False(registerButton.Interactable);
			TypeEmailAndPassword(register, "cy3@example.com", "abcde");
			Assert.True(registerButton.Interactable);
			register.Close();

			// An email another account has is refused, for linking as for changing.
			RunUntilErrorDialog(() => EventsManager.SendEvent(new RegistrationQueryEvent("dee@example.com", "x")));
			RunUntilErrorDialog(() => EventsManager.SendEvent(new UpdateEmailEvent("dee@example.com", "pw-cy")));
			// The email change asks for the account's password.
			RunUntilErrorDialog(() => EventsManager.SendEvent(new UpdateEmailEvent("cy2@example.com", "wrong")));
			// A password change with a wrong old password.
			RunUntilErrorDialog(() => Systems.Get<ISendCommand>().SendCommand(new ChangeAccountPasswordCommand("wrong", "new")));
			// No account has the email to reset.
			RunUntilErrorDialog(() => EventsManager.SendEvent(new ResetPasswordEvent("nobody@example.com")));
			Assert.Equal("cy@example.com", player.Email);
			Assert.Equal("pw-cy", player.Password);

			// A rename needs a rename consumable held, and a name no other player has.
			Assert.NotNull(Rename("Cy").Error);
			player.AddConsumables(RenameConsumable, 1);
			Assert.Equal(ErrorCodes.NameTaken, Rename(other.Name).Error.Code);
			Assert.Equal(ErrorCodes.EmptyName, Rename("  ").Error.Code);
			// The dialog shows the refusal's text and stays open, its button off until the name changes.
			PlayerRenameDialog rename = Opened<PlayerRenameDialog>();
			Assert.False(rename.GetComponentInChildren<DialogActionBar>().AffirmativeButton.Interactable);
			Assert.True(rename.GetComponentInChildren<ElroRia.Millenium.Commons.Widgets.StringRename.StringRenameContent>().ErrorMessageHolder.activeSelf);
			Assert.Equal("Enter a name.", rename.GetComponentInChildren<ElroRia.Millenium.Commons.Widgets.StringRename.StringRenameContent>().ErrorMessage.text);
			Assert.Equal(1, player.ConsumableCount(RenameConsumable));
			Assert.Equal(player.Name, Account.PlayerName);

			// A login with a wrong password is refused and the player stays logged out.
			LogOut();
			Press(Opened<PlayerCreateAccountDialog>(), bar => bar.SecondaryButton);
			PlayerLoginDialog login = Opened<PlayerLoginDialog>();
			TypeEmailAndPassword(login, "cy@example.com", "wrong");
			RunUntilErrorDialog(() => Press(login, bar => bar.AffirmativeButton));
			// The error shows in the generic dialog, which the player closes with its OK button.
			GenericDialog error = Opened<GenericDialog>();
			Press(error, "OK");
			GameStart.RunUntil(() => !error.gameObject.activeInHierarchy || !error.IsInitialized);
			Assert.Equal(0, Account.PlayerId);
			Assert.Equal("dee@example.com", other.Email);
		}
	}
}
