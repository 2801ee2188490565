/*
 * Holds the gateway settings: whether to use it, the URL and the environment. It turns the gateway
 * coroutine into a promise, and a debug command can change the use flag at runtime.
 */
using Opencoding.CommandHandlerSystem;
using System.Diagnostics;
using UnityEngine.Networking;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using System;

namespace PELSALIA.Millennium
{
	public class GatewaySystem : MonoBehaviour, ISystem, IPrebuildCallbackReceiver
	{
		[SerializeField]
		private bool _shouldUseGateway;

		[SerializeField]
		private string _gateWayUrl = string.Empty;

		[SerializeField]
		private string _enviroment = "QA";

		public void AwakeSystem()
		{
			AddCheats();
		}

		public void PostAwakeSystem()
		{
		}

		/// <summary>
		/// The Conditional attributes remove calls to this method from any build where none of the
		/// listed symbols is defined. In such builds the command is never registered.
		/// </summary>
		[Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD"), Conditional("DEBUG"), Conditional("FORCE_DEBUG_TOOLS")]
		private void AddCheats()
		{
			CommandHandlers.RegisterCommandHandler<bool>(CheatSetUseGateway, "SetUseGateway", "Sets if gateway should be used or not");
		}

		private static void CheatSetUseGateway(bool shouldUseGateway)
		{
			Systems.Get<GatewaySystem>()._shouldUseGateway = shouldUseGateway;
		}

		public bool ShouldUseGateway()
		{
			return _shouldUseGateway;
		}

		public IPromise<GatewayData> GetGatewayData(GatewayRequest request)
		{
			return GetGatewayData(request, _gateWayUrl, _enviroment);
		}

		/// <summary>
		/// The promise is returned at once, and the coroutine running on this MonoBehaviour settles
		/// it later.
		/// </summary>
		public IPromise<GatewayData> GetGatewayData(GatewayRequest request, string gateWayUrl, string enviroment)
		{
			Promise<GatewayData> resultPromise = new Promise<GatewayData>();
			StartCoroutine(GatewayUtils.GetGatewayResponse(gateWayUrl, request, enviroment, resultPromise));
			return resultPromise;
		}

		public bool OnPrebuild()
		{
			return true;
		}

		/// <summary>
		/// Returns the first argument that starts with the prefix, compared case-insensitively,
		/// after string.Replace removes the prefix text. Returns null when no argument matches.
		/// </summary>
		private static string FromArgs(string prefix, IList<string> arguments)
		{
			for (int i = 0; i < arguments.Count; ++i)
			{
				var arg = arguments[i];
				if (arg.ToLower().StartsWith(prefix.ToLower()))
					return arg.Replace(prefix, string.Empty);
			}
			return null;
		}
	}
}
