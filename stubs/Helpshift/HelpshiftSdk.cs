// Stand-in for the Helpshift support SDK entry point (Helpshift.HelpshiftSdk): no support service is
// reached; each call is recorded, in order, with its arguments.
using System.Collections.Generic;

namespace Helpshift
{
	public class HelpshiftSdk
	{
		private static HelpshiftSdk _instance;

		/// <summary>Every call made on the SDK: the method name and its arguments.</summary>
		public readonly List<KeyValuePair<string, object[]>> Calls = new List<KeyValuePair<string, object[]>>();

		public static HelpshiftSdk getInstance()
		{
			if (_instance == null)
			{
				_instance = new HelpshiftSdk();
			}

			return _instance;
		}

		public void install()
		{
			Record("install");
		}

		public void registerDelegates()
		{
			Record("registerDelegates");
		}

		public void requestUnreadMessagesCount(bool isAsync)
		{
			Record("requestUnreadMessagesCount", isAsync);
		}

		public void showFAQs(Dictionary<string, object> configMap)
		{
			Record("showFAQs", configMap);
		}

		public void showConversation()
		{
			Record("showConversation");
		}

		public void showFAQSection(string sectionPublishId)
		{
			Record("showFAQSection", sectionPublishId);
		}

		public void showSingleFAQ(string questionPublishId)
		{
			Record("showSingleFAQ", questionPublishId);
		}

		public void showDynamicForm(string title, Dictionary<string, object>[] flows)
		{
			Record("showDynamicForm", title, flows);
		}

		public void showAlertToRateAppWithURL(string url)
		{
			Record("showAlertToRateAppWithURL", url);
		}

		public void updateMetaData(Dictionary<string, object> metaData)
		{
			Record("updateMetaData", metaData);
		}

		public void onApplicationQuit()
		{
			Record("onApplicationQuit");
		}

		private void Record(string method, params object[] args)
		{
			Calls.Add(new KeyValuePair<string, object[]>(method, args));
		}
	}
}
