using UnityEngine;

namespace ElroRia.Moonshots
{
	/// <summary>
	/// Inspector hint: a comment box of the given kind above the field, with the given height in
	/// lines.
	/// </summary>
	public class CommentAttribute : PropertyAttribute
	{
		public enum EMessageType
		{
			Info,
			Warning,
			Error
		}

		public readonly string Comment;
		public readonly EMessageType MessageType;
		public readonly int Lines;

		public CommentAttribute(string comment, EMessageType messageType, int lines = 1)
		{
			Comment = comment;
			MessageType = messageType;
			Lines = lines;
		}
	}
}
