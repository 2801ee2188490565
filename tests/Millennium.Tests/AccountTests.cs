using System;
using System.IO;
using ElroRia.Millenium.UI.Events.Dialog;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using GameServer;
using Opencoding.CommandHandlerSystem;
using PELSALIA.Millennium;
using UnityEngine;
using Xunit;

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
		private readonly Server _server = GameStart.StartServer();

		public void Dispose()
		{
			Engine.Reset();
			_server.Stop();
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
			}
			finally
			{
				EventsManager.RemoveListener(onAsked);
			}
		}

		/// <summary>Runs frames until the server's answer opened an error dialog; returns it.</summary>
		private static OpenErrorDialog RunUntilErrorDialog(Action act)
		{
			OpenErrorDialog dialog = null;
			Action<OpenErrorDialog> onError = e => dialog = e;
			EventsManager.AddListener(onError);
			try
			{
				act();
				GameStart.RunUntil(() => dialog != null);
				return dialog;
			}
			finally
			{
				EventsManager.RemoveListener(onError);
			}
		}

		[Fact]
		public void CreateAccount_LinksEmailAndPasswordToThePlayersAccount()
		{
			PlayerState player = LogIn();

			// The register dialog's button.
			EventsManager.SendEvent(new RegistrationQueryEvent("ann@example.com", "secret1"));
			GameStart.RunUntil(() => Account.PlayerEmail == "ann@example.com");
			Assert.Equal("ann@example.com", player.Email);
			Assert.Equal("secret1", player.Password);
		}

		[Fact]
		public void LogOut_ThenLogInByEmailAndPassword()
		{
			PlayerState player = LogInWithEmail("bob@example.com", "pw-bob");
			LogOut();
			Assert.Equal(0, Account.PlayerId);
			Assert.Equal(string.Empty, Account.PlayerName);

			bool loggedIn = false;
			Action<LoginSuccessEvent> onLoggedIn = e => loggedIn = true;
			EventsManager.AddListener(onLoggedIn);
			// The login dialog's button.
			Account.ManualLogin("bob@example.com", "pw-bob");
			GameStart.RunUntil(() => loggedIn);
			EventsManager.RemoveListener(onLoggedIn);
			Assert.Equal(player.Id, Account.PlayerId);
			Assert.Equal(player.Name, Account.PlayerName);
			Assert.Equal("bob@example.com", Account.PlayerEmail);
		}

		[Fact]
		public void RefusedAccountRequests_OpenTheServersErrorAndChangeNothing()
		{
			PlayerState player = LogInWithEmail("cy@example.com", "pw-cy");
			PlayerState other = _server.World.Register("other-device", "dee@example.com", "pw-dee", "en", "US");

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

			// A login with a wrong password is refused and the player stays logged out.
			LogOut();
			RunUntilErrorDialog(() => Account.ManualLogin("cy@example.com", "wrong"));
			Assert.Equal(0, Account.PlayerId);
			Assert.Equal("dee@example.com", other.Email);
		}
	}
}
