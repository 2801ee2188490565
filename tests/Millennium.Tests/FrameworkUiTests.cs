/*
 * Tests the UI layer on systems built from data files. A class fixture writes a scene folder and a
 * streaming bundle tree under a temporary folder, instantiates the Systems prefab and runs frames
 * until localization is loaded; each test then reuses those systems. Screens and dialogs are
 * opened only by events, so their managers load the prefabs through the asset bundles system, over
 * frames when a bundle is not loaded yet. TestDialogManager counts world input switches so tests
 * can see when input is off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Millennium.Tests
{
	public class TestScreenParameters : ScreenParameters
	{
		/// <summary>
		/// Holds a localization key, not display text: the screen test passes "title_hello" and the
		/// label shows "Hello".
		/// </summary>
		public string Title;
	}

	/// <summary>A screen with a title label in its layout's "Title" slot.</summary>
	public class TestScreen : ScreenWidget<TestScreenParameters>
	{
		[SerializeField, SlotConstrain(typeof(LabelWidget))]
		public LabelSlotContent Title;

		/// <summary>
		/// Copies the model's key into the slot's label parameters, then spawns the label into its
		/// layout slot only once the base initialization's promise resolves.
		/// </summary>
		protected override IPromise InitializeData()
		{
			Title.Parameters.Text = Model.Title;
			return base.InitializeData().Then(() => SpawnContentInLayout(Title, Title.Parameters));
		}
	}

	public class TestDialog : DialogWidgetBase<DialogParameters>
	{
	}

	public class TestDialogManager : DialogManagerBase
	{
		/// <summary>
		/// Disable calls minus enable calls: 1 while a dialog holds world input off, 0 once it is
		/// back on.
		/// </summary>
		public int WorldInputDisabled;
		protected override void OnDisableWorldInput() => WorldInputDisabled++;
		protected override void OnEnableWorldInput() => WorldInputDisabled--;
	}

	/// <summary>
	/// The game's Systems with the asset bundles, save, update and localization systems, built
	/// from data files the way the engine stand-in reads them, and the widget prefabs in an asset
	/// bundle folder. Set up once for the tests of the class: the bundle manager keeps the
	/// bundles it has loaded (so the essential files have a bundle name of their own).
	/// </summary>
	public class UiSystemsFixture : IDisposable
	{
		readonly string _root = Path.Combine(Path.GetTempPath(), "fw-ui-tests-" + Guid.NewGuid().ToString("N"));

		public UiSystemsFixture()
		{
			Engine.Reset();
			// Creates the persistent folder through Write, as no other file is written into it
			// here.
			Write("persistent/.keep", "");
			Engine.SetFolders(Path.Combine(_root, "data"), Path.Combine(_root, "persistent"), Path.Combine(_root, "streaming"));

			// The systems, as the first scene holds them.
			Write("scene/Systems.prefab", @"{ ""components"": [ { ""type"": ""ElroRia.Moonshots.Shared.Systems"",
				""fields"": { ""_toSpawn"": [ ""@Save"", ""@Updates"", ""@Bundles"", ""@Localization"" ] } } ] }");
			// A value of "@Name" points at another file of the same folder, as Save.prefab points
			// at SaveConfig.asset.
			Write("scene/Save.prefab", @"{ ""components"": [ { ""type"": ""ElroRia.Moonshots.Shared.SaveSystem"", ""fields"": { ""configuration"": ""@SaveConfig"" } } ] }");
			Write("scene/SaveConfig.asset", @"{ ""$type"": ""ElroRia.Moonshots.Shared.SaveConfig"" }");
			Write("scene/Updates.prefab", @"{ ""components"": [ { ""type"": ""ElroRia.Moonshots.Shared.UpdatesSystem"" } ] }");
			// Its routes reference carries the guid "routes", which the asset database below maps
			// to Routes.asset in the same essentials bundle.
			Write("scene/Bundles.prefab", @"{ ""components"": [ { ""type"": ""ElroRia.Moonshots.Shared.AssetBundlesSystem"", ""fields"": {
				""config"": ""@BundlesConfig"", ""variants"": ""@Variants"", ""EssentialFilesBundle"": ""ui-tests-essentials/assetbundles"", ""AssetBundleNameRoutesSpriteReference"": { ""_guid"": ""routes"" } } } ] }");
			// UseStreamingAssetsOnly is set, and the bundles below are written only under the
			// streaming folder.
			Write("scene/BundlesConfig.asset", @"{ ""$type"": ""ElroRia.Moonshots.Shared.AssetBundlesConfig"", ""UseStreamingAssetsOnly"": true }");
			Write("scene/Variants.asset", @"{ ""$type"": ""ElroRia.Moonshots.Shared.AssetBundlesVariants"" }");
			Write("scene/Localization.prefab", @"{ ""components"": [ { ""type"": ""ElroRia.Moonshots.Shared.LocalizationSystem"",
				""fields"": { ""_languages"": [ ""@en-US"", ""@de-DE"" ] } } ] }");
			// One tab-separated key and text per line; both languages hold the same two keys, so a
			// language switch changes every text the tests check.
			Write("scene/en-US.txt", "title_hello\tHello\nsettings\tSettings\n");
			Write("scene/de-DE.txt", "title_hello\tHallo\nsettings\tEinstellungen\n");

			// The asset bundles of the platform, with the manifest, the version and the asset database.
			string bundles = "streaming/Standalone/";
			Write(bundles + "version.json", "1");
			// "needs-missing" depends on "missing", a bundle that is neither listed nor written,
			// so loading from it cannot complete; the rejection test relies on this.
			Write(bundles + "Standalone/AssetBundleManifest.json", @"{ ""bundles"": [
				{ ""name"": ""ui-tests-essentials/assetbundles"", ""hash"": ""1"" }, { ""name"": ""widgets"", ""hash"": ""1"" }, { ""name"": ""dialogs"", ""hash"": ""1"" },
				{ ""name"": ""needs-missing"", ""hash"": ""1"", ""dependencies"": [ ""missing"" ] } ] }");
			// Maps each guid to an asset name and bundle; the managers find widgets by these
			// names, so "OtherDialog" resolves to the "dialogs" bundle.
			Write(bundles + "ui-tests-essentials/assetbundles/AssetDatabaseReference.asset", @"{ ""$type"": ""ElroRia.Moonshots.Shared.AssetDatabaseReference"",
				""_version"": ""1"", ""_assets"": [
				{ ""Guid"": ""routes"", ""Information"": { ""Name"": ""Routes"", ""AssetBundle"": ""ui-tests-essentials/assetbundles"" } },
				{ ""Guid"": ""screen"", ""Information"": { ""Name"": ""TestScreen"", ""AssetBundle"": ""widgets"" } },
				{ ""Guid"": ""dialog"", ""Information"": { ""Name"": ""TestDialog"", ""AssetBundle"": ""widgets"" } },
				{ ""Guid"": ""dialog2"", ""Information"": { ""Name"": ""OtherDialog"", ""AssetBundle"": ""dialogs"" } },
				{ ""Guid"": ""label"", ""Information"": { ""Name"": ""Label"", ""AssetBundle"": ""widgets"" } } ] }");
			Write(bundles + "ui-tests-essentials/assetbundles/Routes.asset", @"{ ""$type"": ""ElroRia.Moonshots.Shared.AssetBundleNameRoutes"" }");
			Write(bundles + "widgets/TestScreen.prefab", @"{ ""components"": [
				{ ""type"": ""UnityEngine.CanvasGroup"" }, { ""type"": ""UnityEngine.Canvas"" }, { ""type"": ""UnityEngine.UI.GraphicRaycaster"" },
				{ ""type"": ""ElroRia.Moonshots.Shared.ModularLayout"" },
				{ ""type"": ""Millennium.Tests.TestScreen"", ""fields"": { ""Title"": { ""SlotId"": ""Title"", ""Content"": ""@Label"", ""Parameters"": { ""TextStyle"": ""@Style"" } } } } ],
				""children"": [ { ""name"": ""Title"", ""components"": [ { ""type"": ""ElroRia.Moonshots.Shared.Slot"" } ] } ] }");
			Write(bundles + "widgets/Label.prefab", @"{ ""components"": [ { ""type"": ""TMPro.TextMeshProUGUI"" },
				{ ""type"": ""ElroRia.Moonshots.Shared.StyledTextMeshProUgui"" },
				{ ""type"": ""ElroRia.Moonshots.Shared.LabelWidget"" } ] }");
			Write(bundles + "widgets/Style.asset", @"{ ""$type"": ""ElroRia.Moonshots.Shared.TextStyleConfig"" }");
			// A copy of the style inside "needs-missing", so its load can fail only through the
			// absent dependency.
			Write(bundles + "needs-missing/Style.asset", @"{ ""$type"": ""ElroRia.Moonshots.Shared.TextStyleConfig"" }");
			Write(bundles + "widgets/TestDialog.prefab", @"{ ""components"": [ { ""type"": ""ElroRia.Moonshots.Shared.ShowHideAnimation"" },
				{ ""type"": ""Millennium.Tests.TestDialog"" } ] }");
			// A dialog in a bundle of its own, which loads over frames when first asked for.
			Write(bundles + "dialogs/OtherDialog.prefab", File.ReadAllText(Path.Combine(_root, bundles + "widgets/TestDialog.prefab")));

			// Instantiating the prefab spawns the listed systems; the frames that follow let
			// bundle and language loading finish before any test runs.
			Object.Instantiate(AssetBundle.LoadFromFile(Path.Combine(_root, "scene")).LoadAsset<GameObject>("Systems"));
			// The localization system initializes the asset bundles system, then loads its language's texts.
			FrameworkUiTests.RunFramesUntil(() => Systems.Get<LocalizationSystem>().Contains("settings"));
		}

		public void Dispose()
		{
			Engine.Reset();
			Directory.Delete(_root, true);
		}

		void Write(string path, string text)
		{
			path = Path.Combine(_root, path);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, text);
		}
	}

	/// <summary>
	/// Widgets opened by their events through the project's own loaders.
	/// </summary>
	[Collection("Engine")]
	public class FrameworkUiTests : IClassFixture<UiSystemsFixture>
	{
		internal static void RunFramesUntil(Func<bool> done)
		{
			// At most 100 frames of 0.1 s, ten seconds of game time; a condition true after 3
			// frames stops the loop there, and one never met fails the final assert.
			for (int i = 0; i < 100 && !done(); i++)
				Engine.RunFrame(0.1f);
			Assert.True(done());
		}

		[Fact]
		public void ScreenOpenedByItsEvent_GetsItsParametersAndSlot_AndItsTextFollowsTheLanguage()
		{
			var localization = Systems.Get<LocalizationSystem>();
			Assert.Equal("en-US", localization.CurrentLanguage);
			Assert.Equal("Settings", localization.Text("settings"));
			Assert.Equal("[no_such_key]", localization.Text("no_such_key"));

			var screens = new GameObject("Screens").AddComponent<ScreenManager>();
			var parameters = new TestScreenParameters { Title = "title_hello" };
			// The screen manager sees only the event and loads TestScreen from the "widgets"
			// bundle over frames.
			EventsManager.SendEvent(new OpenScreen().Set("TestScreen", parameters));
			RunFramesUntil(() => screens.IsScreenActive("TestScreen"));

			var screen = screens.GetComponentInChildren<TestScreen>();
			Assert.Same(parameters, screen.Model);
			Assert.True(screen.Visible);
			var title = screen.Title.As<LabelWidget>();
			Assert.Same(screen.GetSlot("Title").transform, title.transform.parent);
			Assert.Equal("Hello", title.GetComponent<TMPro.TextMeshProUGUI>().text);

			// The shown title turns to "Hallo" without reopening the screen, because the label
			// kept the key "title_hello".
			localization.SetLanguage("de-DE");
			Assert.Equal("Einstellungen", localization.Text("settings"));
			Assert.Equal("Hallo", title.GetComponent<TMPro.TextMeshProUGUI>().text);
		}

		[Fact]
		public void LabelGivenDisplayText_KeepsItWhenTheLanguageChanges()
		{
			var label = new GameObject("Label").AddComponent<TMPro.TextMeshProUGUI>().gameObject.AddComponent<StyledTextMeshProUgui>().gameObject.AddComponent<LabelWidget>();
			label.Initialize(new LabelParameters { Text = "settings", TextStyle = ScriptableObject.CreateInstance<TextStyleConfig>() }, null);
			// Raw text replaces the localized one and is not translated again when the language
			// changes.
			label.SetTextRaw("Player 1");
			Systems.Get<LocalizationSystem>().SetLanguage("de-DE");
			string shown = label.GetComponent<TMPro.TextMeshProUGUI>().text;
			// Switched back before the assert, so the shared systems return to English even when
			// it fails.
			Systems.Get<LocalizationSystem>().SetLanguage("en-US");
			Assert.Equal("Player 1", shown);
		}

		[Fact]
		public void DialogOpenedByItsEvent_IsClosedByCloseActiveDialog()
		{
			var log = new List<string>();
			var owner = new object();
			owner.Listeners()
				.Add<FirstDialogOpened>(_ => log.Add("first opened"))
				.Add<DialogOpened>(e => log.Add("opened " + e.Widget.Id))
				.Add<DialogClosed>(e => log.Add("closed " + e.Dialog.Id))
				.Add<LastDialogClosed>(_ => log.Add("last closed"));
			var dialogs = new GameObject("Dialogs").AddComponent<TestDialogManager>();

			var parameters = new DialogParameters("text", null);
			EventsManager.SendEvent(new OpenDialog().Set("TestDialog", parameters));
			RunFramesUntil(() => dialogs.IsDialogActive("TestDialog"));
			var dialog = Object.FindObjectOfType<TestDialog>();
			Assert.Same(parameters, dialog.Model);
			Assert.Equal(1, dialogs.WorldInputDisabled);

			// The close is synchronous: the asserts below run without another frame, and the four
			// events arrive first-opened, opened, closed, last-closed.
			EventsManager.SendEvent(new CloseActiveDialog());
			Assert.False(dialogs.IsDialogActive("TestDialog"));
			Assert.False(dialog.gameObject.activeSelf);
			Assert.Equal(0, dialogs.WorldInputDisabled);
			Assert.Equal(new[] { "first opened", "opened TestDialog", "closed TestDialog", "last closed" }, log);
			owner.Listeners().RemoveAll();
		}

		[Fact]
		public void AnAssetOfABundleWhoseDependencyFailsToDownload_IsRejected()
		{
			// The promise leaves Pending only as Rejected, since the bundle's dependency has no
			// files.
			IPromise style = Systems.Get<AssetBundlesSystem>().LoadAssetAsync<TextStyleConfig>("needs-missing", "Style");
			RunFramesUntil(() => style.State != Statuses.Pending);
			Assert.Equal(Statuses.Rejected, style.State);
		}

		[Fact]
		public void DialogRequestedOverAnother_WhichClosesWhileItLoads_ShowsWithWorldInputStillOff()
		{
			var dialogs = new GameObject("Dialogs").AddComponent<TestDialogManager>();
			EventsManager.SendEvent(new OpenDialog().Set("TestDialog", new DialogParameters("first", null)));
			RunFramesUntil(() => dialogs.IsDialogActive("TestDialog"));
			// OtherDialog's bundle is not loaded yet, so it arrives over later frames, and the
			// close below hits TestDialog while it loads.
			EventsManager.SendEvent(new OpenDialog().Set("OtherDialog", new DialogParameters("second", null)));
			EventsManager.SendEvent(new CloseActiveDialog());
			// World input stays off: closing the first dialog does not turn it on while the second
			// is still on its way.
			Assert.Equal(1, dialogs.WorldInputDisabled);
			RunFramesUntil(() => dialogs.IsDialogActive("OtherDialog"));
			Assert.Equal(1, dialogs.WorldInputDisabled);

			EventsManager.SendEvent(new CloseActiveDialog());
			Assert.Equal(0, dialogs.WorldInputDisabled);
			// Destroy takes effect at the end of a frame, so the extra frame removes the manager
			// before the next test.
			Object.Destroy(dialogs.gameObject);
			Engine.RunFrame(0.1f);
		}
	}
}
