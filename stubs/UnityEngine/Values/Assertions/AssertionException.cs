// Engine stand-in: UnityEngine.Assertions.AssertionException (written from the project's callers).
using System;

namespace UnityEngine.Assertions
{
	public class AssertionException : Exception
	{
		private readonly string m_UserMessage;

		public AssertionException(string message, string userMessage) : base(message) => m_UserMessage = userMessage;

		public override string Message => m_UserMessage != null ? base.Message + "\n" + m_UserMessage : base.Message;
	}
}
