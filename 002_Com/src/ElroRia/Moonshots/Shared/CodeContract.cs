/*
 * Checks that a value is not null and returns it unchanged. On null it throws a nested
 * NullReferenceException subtype whose StackTrace drops the leading RequireNotNull frames, so the
 * trace starts at the caller.
 */
namespace ElroRia.Moonshots.Shared
{
	using System;
	using System.Diagnostics;

	public class CodeContract
	{
		private const string REQUIRE_NOT_NULL_METHOD_NAME = "RequireNotNull";

		private sealed class NullReferenceException : System.NullReferenceException
		{
			/// <summary>
			/// Text looked for in each trace line, built from the class and method names.
			/// </summary>
			private static readonly string IGNORE_CODE_CONTRACT = typeof(CodeContract).Name + "." + REQUIRE_NOT_NULL_METHOD_NAME;

			public NullReferenceException(string message)
				: base(message)
			{
			}

			public override string StackTrace
			{
				get
				{
					string[] newLineSeparator = { Constants.Environment.NewLine };

					var stackTraceLines = base.StackTrace.Split(newLineSeparator, StringSplitOptions.None);
					var stackTraceLength = stackTraceLines.Length;
					var startIndex = 0;

					// Counts only the leading lines that mention the contract method and stops at
					// the first that does not, so later matches stay in the trace.
					for (var i = 0; i < stackTraceLength; ++i)
					{
						var line = stackTraceLines[i];
						var lineWithoutCodeContract = !line.Contains(IGNORE_CODE_CONTRACT);

						if (lineWithoutCodeContract)
						{
							break;
						}

						++startIndex;
					}

					var validStackTraceLength = stackTraceLength - startIndex;
					var result = string.Join(Constants.Environment.NewLine, stackTraceLines, startIndex, validStackTraceLength);

					return result;
				}
			}
		}


		public static T RequireNotNull<T>(T element)
		{
			const string NULL_ELEMENT_MESSAGE = "Element is null";

			return RequireNotNull(element, NULL_ELEMENT_MESSAGE);
		}

		public static T RequireNotNull<T>(T element, string message)
		{
			// For a non-nullable value type T this comparison is false, so such values always
			// pass.
			if (element == null)
			{
				throw new NullReferenceException(message);
			}

			return element;
		}

	}
}
