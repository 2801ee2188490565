/*
 * Dialog parameters holding the assistance container to display and an optional callback that
 * receives the reason the assistance closed.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Widgets
{
	public class AssistanceMessageDialogParameters : DialogParameters
	{
		public IAssistanceContainer Container
		{
			get;
			private set;
		}

		public Action<AssistanceClosedReason> AssistanceDispalyedCallback
		{
			get; 
			private set;
		}

		/// <summary>
		/// Only way to set both properties; returns this for chaining.
		/// </summary>
		public AssistanceMessageDialogParameters Set(IAssistanceContainer container, Action<AssistanceClosedReason> assistanceDispalyedCallback = null)
		{
			Container = container;
			AssistanceDispalyedCallback = assistanceDispalyedCallback;
			return this;
		}
	}
}
