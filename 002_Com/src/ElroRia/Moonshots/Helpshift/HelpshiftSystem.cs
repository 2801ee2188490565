/*
 * Connects game events and debug-tool buttons to the Helpshift SDK so the game can open support
 * screens. AwakeSystem registers handlers for the two support events. PostAwakeSystem then sends
 * debug-tool buttons that call the same handlers. Every SDK call goes through the Support
 * property, which sets the SDK up on first use. Callbacks such as HelpshiftSessionBegan only write
 * to the log. Subclasses can supply issue fields, metadata and the rating link through virtual
 * members.
 */
namespace ElroRia.Moonshots.Helpshift
{
	using System.Collections.Generic;
	using System.Linq;
	using ElroRia.Moonshots.Shared;
	using UnityEngine;
	using global::Helpshift;

	public class HelpshiftSystem : MonoBehaviour, ISystem
	{
		public HelpshiftSystem()
		{

		}



		public void AwakeSystem()
		{
			AddListeners();
		}

		/// <summary>
		/// This is virtual so a subclass can register more events. An override that skips the base
		/// call loses both support handlers.
		/// </summary>
		protected virtual void AddListeners()
		{
			this.Listeners()
				.Add<ShowContactUsEvent>(OnShowContactUsEvent)
				.Add<ShowConversationEvent>(OnShowConversationEvent);
		}


		public void PostAwakeSystem()
		{
			// The FAQ button passes null as event data, so any override of OnShowContactUsEvent
			// must accept null.
			EventsManager.SendEvent(new AddDebugToolsButton("Helpshift/ShowFaqs", () => OnShowContactUsEvent(null)));
			EventsManager.SendEvent(new AddDebugToolsButton("Helpshift/StartConversation", ShowConversation));
		}





		/// <summary>
		/// This stays null until Support is first read, which lets OnApplicationQuit tell whether
		/// the SDK was ever started.
		/// </summary>
		private HelpshiftSdk _support;


		protected HelpshiftSdk Support
		{
			get
			{
				// The first read installs the SDK, registers delegates and requests the unread
				// count, in that order. Later reads return the cached instance.
				if (_support == null)
				{
					_support = HelpshiftSdk.getInstance();
					_support.install();
					_support.registerDelegates();
					_support.requestUnreadMessagesCount(true);
				}

				return _support;
			}
		}

		/// <summary>
		/// It is read only by OnShowReviewReminderClick, and being virtual lets a subclass give
		/// another store link.
		/// </summary>
		public virtual string AppUrl
		{
			get
			{
				return "market://details?id=com.examplestudio.game.SampleApp_Lite";
			}
		}

		/// <summary>
		/// This is empty by default, and it is sent with every FAQ screen opened through
		/// OnShowContactUsEvent.
		/// </summary>
		protected virtual Dictionary<string, string[]> GetCustomIssueFields()
		{
			return new Dictionary<string, string[]>();
		}

		/// <summary>
		/// It is called anew on each UpdateMetaData call, so an override can return current values.
		/// </summary>
		protected virtual Dictionary<string, object> GetMetaData()
		{
		    return new Dictionary<string, object>();
		}

		protected virtual void OnShowContactUsEvent(ShowContactUsEvent eventData)
		{
			// Metadata is pushed before the FAQ screen opens. UpdateMetaData never reads its
			// argument, so an empty string is enough.
			UpdateMetaData(string.Empty);

			Dictionary<string, object> config = new Dictionary<string, object>();
			config.Add("hs-custom-issue-field", GetCustomIssueFields());
			Support.showFAQs(config);
		}

		protected virtual void OnShowConversationEvent(ShowConversationEvent eventData)
		{
			ShowConversation();
		}

		public void UpdateMetaData(string nothing)
		{
			Debug.Log("Update metadata ************************************************************");
			Support.updateMetaData(GetMetaData());
		}

		public void HelpshiftSessionBegan(string message)
		{
			Debug.Log("Session Began ************************************************************");
		}

		public void HelpshiftSessionEnded(string message)
		{
			Debug.Log("Session ended ************************************************************");
		}

		public void AlertToRateAppAction(string result)
		{
			Debug.Log(string.Format("User action on alert :{0}", result));
		}

		public void DidReceiveNotificationCount(string count)
		{
			Debug.Log(string.Format("Notification async count : {0}", count));
		}

		public void DidReceiveInAppNotificationCount(string count)
		{
			Debug.Log(string.Format("In-app Notification count : {0}", count));
		}

		public void ConversationEnded()
		{
			Debug.Log("Helpshift conversation ended.");
		}

		public void DidReceiveUnreadMessagesCount(string count)
		{
			Debug.Log(string.Format("Helpshift Unread message count : {0}", count));
		}

		public void DidCheckIfConversationActive(string active)
		{
			Debug.Log(string.Format("Helpshift conversation active status : {0}", active));
		}

		public void NewConversationStarted(string message)
		{
			Debug.Log("Helpshift conversation started.");
		}

		public void UserRepliedToConversation(string newMessage)
		{
			Debug.Log("Helpshift user replied to conversation.");
		}

		public void UserCompletedCustomerSatisfactionSurvey(string json)
		{
		}

		public void ShowConversation()
		{
			Debug.Log("Show Conversation clicked !!");
			Support.showConversation();
		}

		/// <summary>
		/// The SDK takes ids as strings, so the int is written in decimal, e.g. 42 becomes "42".
		/// </summary>
		public void ShowFaqSection(int faqSectionId)
		{
			Support.showFAQSection(faqSectionId.ToString());
		}

		public void ShowSingleFaq(int faqId)
		{
			Support.showSingleFAQ(faqId.ToString());
		}

		public void OnShowReviewReminderClick()
		{
			Support.showAlertToRateAppWithURL(AppUrl);
		}

		/// <summary>
		/// This opens FAQs with the flows from GetDynamicFlows under the contact-us key, where
		/// OnShowContactUsEvent sends issue fields instead.
		/// </summary>
		public void OnCustomContactUsClick()
		{
			Dictionary<string, object>[] customContactUsFlows = GetDynamicFlows();

			Dictionary<string, object> config = new Dictionary<string, object>();
			config.Add("customContactUsFlows", customContactUsFlows);
			Support.showFAQs(config);
		}

		public void ShowDynamicForm()
		{
			Support.showDynamicForm("This is a dynamic form", GetDynamicFlows());
		}

		/// <summary>
		/// A fresh array of five flows is built on each call: a conversation, FAQs, one FAQ
		/// section, one FAQ and a nested form.
		/// </summary>
		private Dictionary<string, object>[] GetDynamicFlows()
		{
			Dictionary<string, object> convConfig = new Dictionary<string, object>
			{
				{ "conversationPrefillText", "This is from dynamic" },
				{ "hideNameAndEmail", "yes" },
				{ "showSearchOnNewConversation", "yes" }
			};
			Dictionary<string, object> firstFlow = new Dictionary<string, object>
			{
				{ "type", "conversationFlow" },
				{ "title", "Converse" },
				{ "config", convConfig }
			};
			Dictionary<string, object> faqsFlow = new Dictionary<string, object>
			{
				{ "type", "faqsFlow" },
				{ "title", "FAQs" }
			};
			Dictionary<string, object> faqSectionFlow = new Dictionary<string, object>
			{
				{ "type", "faqSectionFlow" },
				{ "title", "FAQ section" },
				{ "data", "1509" }
			};
			Dictionary<string, object> singleFaqFlow = new Dictionary<string, object>
			{
				{ "type", "singleFaqFlow" },
				{ "title", "FAQ" },
				{ "data", "2998" }
			};

			// Its data reuses the same first four dictionary objects rather than copies, so
			// changing one changes both menus.
			Dictionary<string, object> innerFlow = new Dictionary<string, object>
			{
				{ "type", "dynamicFormFlow" },
				{ "title", "Next form" },
				{ "data", new Dictionary<string, object>[] { firstFlow, faqsFlow, faqSectionFlow, singleFaqFlow } }
			};

			return new Dictionary<string, object>[] { firstFlow, faqsFlow, faqSectionFlow, singleFaqFlow, innerFlow };
		}

		/// <summary>
		/// Unity calls this on quit. The null check keeps Support from installing the SDK only to
		/// shut it down.
		/// </summary>
		void OnApplicationQuit()
		{
			if (_support != null)
			{
				_support.onApplicationQuit();
			}
		}
	}
}
