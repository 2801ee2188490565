using System;
using System.Collections.Generic;
using System.IO;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in, the events manager and the systems are static: no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Millennium.Tests
{
	/// <summary>Tests that run the engine stand-in's world share its static state: they run one at a time.</summary>
	[CollectionDefinition("Engine", DisableParallelization = true)]
	public class EngineCollection
	{
	}

	/// <summary>A system prefab's script: logs the messages it gets, with the label its prefab gives it.</summary>
	public class RecordingSystem : MonoBehaviour, ISystem
	{
		public static readonly List<string> Log = new List<string>();

		[SerializeField] string _label;
		[SerializeField] Transform _marker;

		public string Label => _label;
		public Transform Marker => _marker;

		void Awake() => Log.Add(_label + " Awake");
		void OnEnable() => Log.Add(_label + " OnEnable");
		void Start() => Log.Add(_label + " Start");
		void Update() => Log.Add(_label + " Update");
		void OnDisable() => Log.Add(_label + " OnDisable");
		void OnDestroy() => Log.Add(_label + " OnDestroy");
		public void AwakeSystem() => Log.Add(_label + " AwakeSystem");
		public void PostAwakeSystem() => Log.Add(_label + " PostAwakeSystem");
	}

	class TestBuff : IActiveBuff
	{
		public int WodId => 1;
		public bool IsExpired { get; set; }
		public long SecondsRemaining { get; set; }
	}

	[Collection("Engine")]
	public class EngineTests : IDisposable
	{
		readonly string _folder = Path.Combine(Path.GetTempPath(), "engine-tests-" + Guid.NewGuid().ToString("N"));

		public EngineTests()
		{
			Engine.Reset();
			RecordingSystem.Log.Clear();
			Directory.CreateDirectory(_folder);
		}

		public void Dispose()
		{
			Engine.Reset();
			Directory.Delete(_folder, true);
		}

		void Write(string name, string text) => File.WriteAllText(Path.Combine(_folder, name), text);

		[Fact]
		public void SystemsPrefabFromDataFiles_SpawnsItsSystemsInEngineOrder_AndDestroyMakesThemNull()
		{
			Write("Systems.prefab", @"{ ""components"": [ { ""type"": ""ElroRia.Moonshots.Shared.Systems"",
				""fields"": { ""_toSpawn"": [ ""@Alpha"", ""@Beta"", ""@Updates"" ] } } ] }");
			Write("Alpha.prefab", @"{ ""components"": [ { ""type"": ""Millennium.Tests.RecordingSystem"",
				""fields"": { ""_label"": ""alpha"", ""_marker"": ""Marker"" } } ], ""children"": [ { ""name"": ""Marker"" } ] }");
			Write("Beta.prefab", @"{ ""components"": [ { ""type"": ""Millennium.Tests.RecordingSystem"",
				""fields"": { ""_label"": ""beta"" } } ] }");
			Write("Updates.prefab", @"{ ""components"": [ { ""type"": ""ElroRia.Moonshots.Shared.UpdatesSystem"" } ] }");
			Write("greeting.txt", "hello");

			var bundle = AssetBundle.LoadFromFile(_folder);
			var prefab = bundle.LoadAsset<GameObject>("Systems");
			Assert.Same(prefab, bundle.LoadAsset<GameObject>("systems.prefab"));
			Assert.Empty(RecordingSystem.Log); // a prefab asset gets no messages

			var root = Object.Instantiate(prefab);

			// Each spawned system is awake and enabled before Systems registers it through
			// GetComponent<ISystem>(), then every AwakeSystem runs before any PostAwakeSystem.
			Assert.Equal(new[]
			{
				"alpha Awake", "alpha OnEnable", "beta Awake", "beta OnEnable",
				"alpha AwakeSystem", "beta AwakeSystem", "alpha PostAwakeSystem", "beta PostAwakeSystem",
			}, RecordingSystem.Log);

			var alpha = Systems.Get<RecordingSystem>();
			Assert.Equal("alpha", alpha.Label);
			Assert.Same(root.transform, alpha.transform.parent);
			Assert.Same(alpha.transform.Find("Marker"), alpha.Marker); // points into the copy, not the prefab
			Assert.NotNull(Systems.Get<UpdatesSystem>());

			RecordingSystem.Log.Clear();
			string text = null;
			DownloadUtils.DownloadText(new Uri(Path.Combine(_folder, "greeting.txt")).AbsoluteUri, s => text = s);
			Engine.RunFrame(0.1f);
			Assert.Equal("hello", text);
			Assert.Equal(new[] { "alpha Start", "beta Start", "alpha Update", "beta Update" }, RecordingSystem.Log);

			RecordingSystem.Log.Clear();
			Object.Destroy(root);
			Assert.True(root != null); // destroyed at the end of the frame
			Engine.RunFrame(0.1f);
			Assert.Equal(new[] { "alpha Update", "beta Update", "alpha OnDisable", "beta OnDisable", "alpha OnDestroy", "beta OnDestroy" },
				RecordingSystem.Log);
			Assert.True(root == null);
			Assert.False(alpha);
			Assert.Null(Systems.Get<RecordingSystem>());
		}

		[Fact]
		public void BuffExpiryCoroutine_WaitsASecondPerRound_RestartStopsTheOldLoop_DeactivationStopsIt()
		{
			var go = new GameObject("buffs");
			var handler = go.AddComponent<ActiveBuffsHandler>();
			int expired = 0;
			handler.BuffsExpired += () => expired++;
			var buff = new TestBuff();

			handler.SetActiveBuffs(new List<IActiveBuff> { buff });
			void Frames(int n)
			{
				for (int i = 0; i < n; i++)
					Engine.RunFrame(0.25f);
			}

			Frames(4); // t = 1: the loop looked again, nothing expired
			Assert.Equal(0, expired);
			buff.IsExpired = true;
			Frames(3);
			Assert.Equal(0, expired);
			Frames(1); // t = 2
			Assert.Equal(1, expired);
			Frames(4); // t = 3
			Assert.Equal(2, expired);

			handler.SetActiveBuffs(new List<IActiveBuff> { buff }); // the new loop checks at once
			Assert.Equal(3, expired);
			Frames(4); // only the new loop runs
			Assert.Equal(4, expired);

			go.SetActive(false);
			Frames(8);
			Assert.Equal(4, expired);
		}
	}
}
