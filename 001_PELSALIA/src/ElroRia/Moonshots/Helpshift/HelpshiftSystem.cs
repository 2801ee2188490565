/*
 * Connects the game's event system to the Helpshift support SDK. The Support property creates the
 * SDK only on first use, so no Helpshift call happens until an event, debug button or UI method
 * needs one. AwakeSystem subscribes to ShowContactUsEvent and ShowConversationEvent, and
 * PostAwakeSystem adds two debug tool buttons that reach the same handlers. Subclasses shape the
 * contact flow by overriding AppUrl, GetCustomIssueFields, GetMetaData and AddListeners; the base
 * versions of the two Get methods return empty collections.
 */
using Helpshift;
using System.Collections.Generic;
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Helpshift
{
    public class HelpshiftSystem : MonoBehaviour, ISystem
    {
        /// <summary>
        /// On the first get this fetches the instance, installs it, registers delegates and
        /// requests the unread message count; later gets return the cached instance. Any member
        /// below that reads Support can therefore trigger this setup.
        /// </summary>
        protected HelpshiftSdk Support
        {
            get
            {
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

        private HelpshiftSdk _support;

        /// <summary>
        /// URL handed to the rate-app alert in onShowReviewReminderClick; virtual so a subclass can
        /// supply its own.
        /// </summary>
        public virtual string AppUrl
        {
            get { return "market://details?id=com.RunnerGames.game.YooNinja_Lite"; }
        }

        public void AwakeSystem()
        {
            AddListeners();
        }

        public void PostAwakeSystem()
        {
            // The FAQ button calls OnShowContactUsEvent with a null event. The base handler never
            // reads its argument, so null is accepted, but an override that reads it must allow
            // for null.
            EventsManager.SendEvent(new AddDebugToolsButton("Helpshift/ShowFaqs", () => { OnShowContactUsEvent(null); }));
            EventsManager.SendEvent(new AddDebugToolsButton("Helpshift/StartConversation", showConversation));
        }

        protected virtual void AddListeners()
        {
            this.Listeners()
                .Add<ShowContactUsEvent>(OnShowContactUsEvent)
                .Add<ShowConversationEvent>(OnShowConversationEvent);
        }

        /// <summary>
        /// Subclass hook whose result is sent under the hs-custom-issue-field key when FAQs open;
        /// the base returns an empty map, so no custom fields are set.
        /// </summary>
        protected virtual Dictionary<string, string[]> GetCustomIssueFields()
        {
            return new Dictionary<string, string[]>();
        }

        /// <summary>
        /// Subclass hook supplying the metadata that updateMetaData pushes; empty by default.
        /// </summary>
        protected virtual Dictionary<string, object> GetMetaData()
        {
            return new Dictionary<string, object>();
        }

        protected virtual void OnShowContactUsEvent(ShowContactUsEvent eventData)
        {
            // Metadata is pushed before the FAQ screen opens, so the values are already in place
            // when the screen appears.
            updateMetaData(string.Empty);

            var configMap = new Dictionary<string, object>
            {
                {"hs-custom-issue-field", GetCustomIssueFields()}
            };

            Support.showFAQs(configMap);
        }

        protected virtual void OnShowConversationEvent(ShowConversationEvent eventData)
        {
            showConversation();
        }
        //Debug functions
        public void updateMetaData(string nothing)
        {
            // The string argument is ignored; the call only sends whatever GetMetaData returns.
            Debug.Log(string.Format("Update metadata ************************************************************"));

            Support.updateMetaData(GetMetaData());
        }

        /// <summary>
        /// This handler and the ones below, through userRepliedToConversation, only write a line to
        /// the Unity log and change no state.
        /// </summary>
        public void helpshiftSessionBegan(string message)
        {
            Debug.Log(string.Format("Session Began ************************************************************"));
        }

        public void helpshiftSessionEnded(string message)
        {
            Debug.Log(string.Format("Session ended ************************************************************"));
        }

        public void alertToRateAppAction(string result)
        {
            Debug.Log(string.Format("User action on alert :{0}", result));
        }

        public void didReceiveNotificationCount(string count)
        {
            Debug.Log(string.Format("Notification async count : {0}", count));
        }

        public void didReceiveInAppNotificationCount(string count)
        {
            Debug.Log(string.Format("In-app Notification count : {0}", count));
        }

        public void conversationEnded()
        {
            Debug.Log(string.Format("Helpshift conversation ended."));
        }

        public void didReceiveUnreadMessagesCount(string count)
        {
            Debug.Log(string.Format("Helpshift Unread message count : {0}", count));
        }

        public void didCheckIfConversationActive(string active)
        {
            Debug.Log(string.Format("Helpshift conversation active status : {0}", active));
        }

        public void newConversationStarted(string message)
        {
            Debug.Log(string.Format("Helpshift conversation started."));
        }

        public void userRepliedToConversation(string newMessage)
        {
            Debug.Log(string.Format("Helpshift user replied to conversation."));
        }

        public void userCompletedCustomerSatisfactionSurvey(string json)
        {
        }

        //Functions to support different user interface methods (Use any of these according to need)
        public void showConversation()
        {
            Debug.Log(string.Format("Show Conversation clicked !!"));

            Support.showConversation();
        }

        /// <summary>
        /// The SDK takes section and FAQ ids as strings, so the int is converted, e.g. 12 becomes
        /// "12".
        /// </summary>
        public void showFaqSection(int faqSectionId)
        {
            Support.showFAQSection(faqSectionId.ToString());
        }

        public void showSingleFaq(int faqId)
        {
            Support.showSingleFAQ(faqId.ToString());
        }

        public void onShowReviewReminderClick()
        {
            Support.showAlertToRateAppWithURL(AppUrl);
        }

        public void onCustomContactUsClick()
        {
            // The five flows from GetDynamicFlows are passed to showFAQs under the
            // customContactUsFlows key instead of the custom issue fields used by
            // OnShowContactUsEvent.
            var customContactUsFlows = GetDynamicFlows();

            var configMap = new Dictionary<string, object>
            {
                {"customContactUsFlows", customContactUsFlows}
            };

            Support.showFAQs(configMap);
        }

        public void showDynamicForm()
        {
            // Opens the same flows directly as a form, with the first argument as its title,
            // rather than through the FAQ screen.
            Support.showDynamicForm("This is a dynamic form", GetDynamicFlows());
        }

        /// <summary>
        /// Builds a fixed array of five flow descriptions. Each is a map with a type and a title,
        /// and some add config or data; the section and single-FAQ entries pass their ids as string
        /// data.
        /// </summary>
        private Dictionary<string, object>[] GetDynamicFlows()
        {
            Dictionary<string, object> conversationFlowConfigMap = new Dictionary<string, object>
            {
                {"conversationPrefillText", "This is from dynamic"},
                {"hideNameAndEmail", "yes"},
                {"showSearchOnNewConversation", "yes"},
            };

            Dictionary<string, object> conversationFlowDataMap = new Dictionary<string, object>
            {
                {"type", "conversationFlow" },
                {"title", "Converse" },
                {"config", conversationFlowConfigMap }
            };

            Dictionary<string, object> faqsFlowDataMap = new Dictionary<string, object>
            {
                {"type", "faqsFlow" },
                {"title", "FAQs" }
            };
            
            Dictionary<string, object> faqSectionFlowDataMap = new Dictionary<string, object>
            {
                {"type", "faqSectionFlow" },
                {"title", "FAQ section" },
                {"data", "1509"}
            };

            Dictionary<string, object> singleFaqFlowDataMap = new Dictionary<string, object>
            {
                {"type", "singleFaqFlow" },
                {"title", "FAQ" },
                {"data", "2998"}
            };

            // The dynamic form entry nests the first four flows as its data, so choosing it lists
            // them again one level down; the nested array holds the same dictionary objects as the
            // top-level list.
            Dictionary<string, object> dynamicFormFlowDataMap = new Dictionary<string, object>
            {
                {"type", "dynamicFormFlow" },
                {"title", "Next form" },
                {"data", new Dictionary<string, object>[]{
                    conversationFlowDataMap,
                    faqsFlowDataMap,
                    faqSectionFlowDataMap,
                    singleFaqFlowDataMap
                }}
            };

            Dictionary<string, object>[] customContactUsFlows = new Dictionary<string, object>[]{
                conversationFlowDataMap,
                faqsFlowDataMap,
                faqSectionFlowDataMap,
                singleFaqFlowDataMap,
                dynamicFormFlowDataMap
            };

            return customContactUsFlows;
        }
        //Functions related to Unity Lifecycle
        private void OnApplicationQuit()
        {
            // Only an SDK that already exists is told about the quit; checking the field rather
            // than Support keeps the quit from installing the SDK.
            if (_support != null)
            {
                _support.onApplicationQuit();
            }
        }
    }
}
