/*
 * Checks that the systems controller holds back the calls for added systems until AwakeSystems
 * runs. It then calls every awake before any post-awake, and calls both at once for a system added
 * later. The recording systems share one log, and the assertions read its order.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using Xunit;

namespace Millennium.Tests
{
	public class SystemsControllerTests
	{
		class RecordingSystem : ISystem
		{
			readonly string _name;
			readonly List<string> _log;
			public RecordingSystem(string name, List<string> log) { _name = name; _log = log; }
			public void AwakeSystem() => _log.Add("awake " + _name);
			public void PostAwakeSystem() => _log.Add("post " + _name);
		}

		[Fact]
		public void EveryAwakeRunsBeforeAnyPostAwake_AndALateSystemCatchesUp()
		{
			var log = new List<string>();
			var controller = new SystemsController();
			controller.AddSystem(new RecordingSystem("a", log));
			controller.AddSystem(new RecordingSystem("b", log));
			Assert.Empty(log);

			controller.AwakeSystems();
			Assert.Equal(new[] { "awake a", "awake b", "post a", "post b" }, log);

			controller.AddSystem(new RecordingSystem("late", log));
			// AwakeSystems wrote four entries, so the late system's two calls land at indexes 4
			// and 5.
			Assert.Equal(new[] { "awake late", "post late" }, log.GetRange(4, 2));
		}
	}
}
