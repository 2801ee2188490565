/*
 * Exercises the framework's core pieces on the shared static engine: event listeners and their
 * removal, promise chaining and rejection, system lookup with a saved value that outlives a reset,
 * and quantity formatting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Xunit;

namespace Millennium.Tests
{
	[Collection("Engine")]
	public class FrameworkCoreTests
	{
		[Fact]
		public void EventsReachTheirListenersUntilRemoved()
		{
			var received = new List<string>();
			Action<AddDebugToolsButton> listener = e => received.Add(e.Path);
			var owner = new object();
			EventsManager.AddListener(listener);
			owner.Listeners().Add<AddDebugToolsButton>(e => received.Add("owner " + e.Path));

			new AddDebugToolsButton("a", null).SendEvent();
			EventsManager.SendEvent(new CloseDebugTools());
			EventsManager.RemoveListener(listener);
			EventsManager.SendEvent(new AddDebugToolsButton("b", null));
			owner.Listeners().RemoveAll();
			EventsManager.SendEvent(new AddDebugToolsButton("c", null));

			// "a" reaches both listeners in the order they were added; "b" reaches only the
			// owner's, and "c" reaches none once RemoveAll has run.
			Assert.Equal(new[] { "a", "owner a", "owner b" }, received);
		}

		[Fact]
		public void PromisesChainInOrder_AndARejectionReachesEachHandler()
		{
			var log = new List<string>();
			var first = new Promise();
			var second = new Promise<int>();

			Promise.All(first, second).Then(() => log.Add("all"));
			Promise.Sequence(() => first, () => { log.Add("step 2"); return second; }).Then(() => log.Add("sequence"));
			second.Then(value => log.Add("value " + value));
			first.Resolve();
			log.Add("first");
			second.Resolve(7);

			var failing = new Promise();
			failing.Then(() => log.Add("skipped"))
			       .Then(() => log.Add("skipped too"), e => log.Add("handled " + e.Message))
			       .Then(() => log.Add("skipped after"), e => log.Add("passed on " + e.Message));
			// The rejection skips the success handlers, and the third Then's rejection handler
			// still gets "boom" after the second one handled it.
			failing.Reject(new Exception("boom"));

			Exception rejection = null;
			Promise.All(Promise.Resolved(), Promise.Rejected(new Exception("no"))).Then(() => log.Add("never"), e => rejection = e);

			// first.Resolve runs the sequence's second step at once, so "step 2" comes before
			// "first"; second.Resolve(7) then runs its handlers in the order they were attached:
			// All's, the value handler, then the sequence's, attached only when step 2 ran.
			Assert.Equal(new[] { "step 2", "first", "all", "value 7", "sequence", "handled boom", "passed on boom" }, log);
			Assert.Equal("no", rejection.Message);
		}

		[Fact]
		public void SystemsResolvesASystemByInterface_AndASavedValueSurvivesANewStart()
		{
			var folder = Path.Combine(Path.GetTempPath(), "fw-core-" + Guid.NewGuid().ToString("N"));
			Engine.Reset();
			Engine.SetFolders(folder, folder, folder);

			var saveSystem = StartSystems();
			Assert.Same(saveSystem, Systems.Get<ISave>());
			Systems.Get<ISave>().Save("PlayerId", 42L);
			// Going to the background writes the save file.
			Engine.Pause(true);

			// The reset drops every system; the second start reads the value back from the file
			// the pause wrote.
			Engine.Reset();
			StartSystems();
			long playerId = 0;
			Assert.True(Systems.Get<ISave>().Load("PlayerId", ref playerId));
			Assert.Equal(42L, playerId);
			Directory.Delete(folder, true);
		}

		[Fact]
		public void AQuantityThatRoundsUpToAThousandTakesTheNextSuffix()
		{
			// 999,999 rounds to about 1,000K, and a full thousand moves it to the next suffix,
			// giving "1M".
			Assert.Equal("1M", 999999d.ToQuantityString(System.Globalization.CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// What the first scene holds: the Systems object with a SaveSystem child.
		/// </summary>
		static SaveSystem StartSystems()
		{
			var root = new GameObject("Systems");
			// The root stays inactive so Systems starts only at SetActive(true), when the
			// SaveSystem child already has its config.
			root.SetActive(false);
			var child = new GameObject("SaveSystem");
			child.transform.SetParent(root.transform, false);
			var saveSystem = child.AddComponent<SaveSystem>();
			saveSystem.SetConfig(ScriptableObject.CreateInstance<SaveConfig>());
			root.AddComponent<Systems>();
			root.SetActive(true);
			return saveSystem;
		}
	}
}
