using System.Collections.Generic;
using System.Reflection;
using ElroRia.Millenium.Inputs.World;
using ElroRia.Millenium.Inputs.World.Events;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using UnityEngine;
using Xunit;

namespace Millennium.Tests
{
	public class DuplicatesTests
	{
		// The tutorial sends PELSALIA.Millennium.LockCameraEvent; the camera's input listens for the
		// same type once the global-namespace copy is out of the build.
		[Fact]
		public void TheTutorialsCameraLockReachesTheZoomInput()
		{
			Engine.Reset();
			new GameObject("WorldInput").AddComponent<WorldZoomInputController>();
			Engine.RunFrame(0.02f);

			var zooms = new List<float>();
			var owner = new object();
			owner.Listeners().Add<WorldInputZoomChangedEvent>(e => zooms.Add(e.ZoomDelta));

			Pinch(10f);
			Engine.RunFrame(0.02f);
			Assert.Single(zooms);

			var instruction = ScriptableObject.CreateInstance<LockCameraTutorialInstruction>();
			typeof(LockCameraTutorialInstruction).GetField("_lock", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(instruction, true);
			bool ended = false;
			instruction.InitializeElement(() => ended = true);

			Pinch(30f);
			Engine.RunFrame(0.02f);
			owner.Listeners().RemoveAll();
			Input.SetTouches();
			Engine.Reset();

			Assert.True(ended);
			Assert.Single(zooms);
		}

		// Two fingers 200 pixels apart that came closer by `closer` pixels since the last frame.
		private static void Pinch(float closer)
		{
			Input.SetTouches(
				new Touch { fingerId = 0, position = new Vector2(100, 0), deltaPosition = new Vector2(closer / 2, 0) },
				new Touch { fingerId = 1, position = new Vector2(300, 0), deltaPosition = new Vector2(-closer / 2, 0) });
		}
	}
}
