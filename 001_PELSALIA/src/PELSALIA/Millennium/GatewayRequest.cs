/*
 * Request body for the gateway. A non-empty email is sent without deviceId; otherwise deviceId is
 * sent. Null fields are left out of the JSON, while version is always written.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace PELSALIA.Millennium
{
	public class GatewayRequest
	{
		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public string deviceId;

		[JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
		public string email;

		public string version;

		public GatewayRequest(string playerDeviceId, string playerEmail)
		{
			email = string.IsNullOrEmpty(playerEmail) ? null : playerEmail;
			deviceId = string.IsNullOrEmpty(email) ? playerDeviceId : null;
			version = Application.version;
		}
	}
}
