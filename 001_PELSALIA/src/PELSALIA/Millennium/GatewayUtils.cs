/*
 * Posts the request as JSON to the gateway's gameserver endpoint for the given environment, then
 * settles the promise. On success it resolves with the parsed address and port; otherwise it
 * rejects with a GatewayConnectionException carrying the error text.
 */
using System.Collections;
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;
using UnityEngine.Networking;

namespace PELSALIA.Millennium
{
	public static class GatewayUtils
	{
		public static IEnumerator GetGatewayResponse(string gatewayUrl, GatewayRequest requestData, string enviroment, Promise<GatewayData> resultPromise)
		{
			GatewayData result = null;

			string url = $"{gatewayUrl}/client/v1/environment/{enviroment}/gameserver";
			string error = string.Empty;

			string bodyJsonString = JsonConvert.SerializeObject(requestData);

			using (UnityWebRequest request = new UnityWebRequest(url, UnityWebRequest.kHttpVerbPOST))
			{
				byte[] bodyRaw = System.Text.Encoding.UTF8.GetBytes(bodyJsonString);

				request.uploadHandler = new UploadHandlerRaw(bodyRaw);
				request.downloadHandler = new DownloadHandlerBuffer();
				request.SetRequestHeader("Content-Type", "application/json");

				yield return request.Send();

				// Errors are checked in order: a transport error first, then a status outside
				// 200–299, then an empty body or bad JSON. For example, a 404 response rejects
				// with "ErrorCode:404".
				if (string.IsNullOrEmpty(request.error))
				{
					var jsonResult = request.downloadHandler.text;

					if (request.responseCode < 300 && request.responseCode >= 200)
					{
						if (request.downloadHandler != null && !string.IsNullOrEmpty(jsonResult))
						{
							// Malformed JSON is caught here so the promise is still settled.
							try
							{
								result = JsonConvert.DeserializeObject<GatewayData>(jsonResult);
							}
							catch (JsonException e)
							{
								error = e.Message;
							}
						}
						else
						{
							error = "Gateway no response";
						}
					}
					else
					{
						error = $"ErrorCode:{request.responseCode}";
					}
				}
				else
				{
					error = request.error;
				}
			}

			// The request is disposed before the promise settles. Any case without a parsed result
			// rejects, including JSON that parses to null.
			if (result != null)
			{
				resultPromise.Resolve(result);
			}
			else
			{
				resultPromise.Reject(new GatewayConnectionException(error));
			}
		}
	}

	public class GatewayConnectionException : System.Exception
	{
		public GatewayConnectionException(string message) : base(message)
		{ }
	}

	public class GatewayData
	{
		public string address;
		public string port;
	}
}
