using System;

using Environment = ElroRia.Moonshots.Shared.Constants.Environment;



namespace PELSALIA.Millennium
{
    /// <summary>
    /// This code contract is to verify that the values received are valid and throw exceptions relative to the call-stack.
    /// 
    /// If you are using data/variables and assume they are always not NULL somewhere at a different pace Put a RequireNotNull method it will throw the correct exception connected to the code Line it was invoked instead of the contract that it is broken!
    /// </summary>
    public class CodeContract
    {
        /// <summary>
        /// Must match the two-argument overload's name, since stack-trace lines containing
        /// "CodeContract.RequireNotNull" are dropped by the nested exception.
        /// </summary>
        private const string REQUIRE_NOT_NULL_METHOD_NAME = "RequireNotNull";

        public static T RequireNotNull<T>(T element)
        {
            return RequireNotNull(element, "Element is null");
        }

        /// <summary>
        /// Returns the element unchanged so a check can be written inline in an assignment or
        /// argument.
        /// </summary>
        public static T RequireNotNull<T>(T element, string message)
        {
            // For a value-type T this comparison is never true, so only reference and nullable
            // types can throw.
            if (element == null)
            {
                throw new NullReferenceException(message);
            }

            return element;
        }



        /// <summary>
        /// Shadows System.NullReferenceException inside CodeContract so the throw above gets the
        /// trimmed StackTrace while callers can still catch the base type.
        /// </summary>
        private sealed class NullReferenceException : global::System.NullReferenceException
        {
            private static readonly string IGNORE_CODE_CONTRACT = typeof(CodeContract).Name + "." + REQUIRE_NOT_NULL_METHOD_NAME;

            public NullReferenceException(string message) : base(message)
            {
            }

            public override string StackTrace
            {
                get
                {
                    string[] lines = base.StackTrace.Split(new[] { Environment.NewLine }, StringSplitOptions.None);

                    // Remove first lines of stack trace that contains the code contract method.
                    int startOfCallStack = 0;
                    // Only leading frames are skipped; the first frame without the contract name
                    // and everything after it are kept.
                    for (; startOfCallStack < lines.Length; startOfCallStack++)
                    {
                        string line = lines[startOfCallStack];

                        // Lines exist only until we hit the next method (same consideration as unit testing).
                        if (!line.Contains(IGNORE_CODE_CONTRACT))
                            break;
                    }

                    // Reconstruct call stack without the lines of the code contract method.
                    return string.Join(Environment.NewLine, lines, startOfCallStack, lines.Length - startOfCallStack);
                }
            }
        }
    }
}
