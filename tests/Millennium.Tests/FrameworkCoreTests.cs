using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using Xunit;

namespace Millennium.Tests
{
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

			Assert.Equal(new[] { "a", "owner a", "owner b" }, received);
		}

		[Fact]
		public void PromisesChainInOrder_AndARejectionSkipsToTheFirstHandler()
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
			       .Then(() => log.Add("after"));
			failing.Reject(new Exception("boom"));

			Exception rejection = null;
			Promise.All(Promise.Resolved(), Promise.Rejected(new Exception("no"))).Then(() => log.Add("never"), e => rejection = e);

			Assert.Equal(new[] { "step 2", "first", "all", "value 7", "sequence", "handled boom", "after" }, log);
			Assert.Equal("no", rejection.Message);
		}
	}
}
