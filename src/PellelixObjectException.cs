/*
 * Framework exception whose Message is a fixed sentence, then the given message as Details when it
 * is not empty, then every nested inner message flattened into one line.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

namespace Pellelix.QuickIntegrationKit {
    /// <summary>
    /// The type of Exception that should be raised when errors occur in the Framework.
    /// </summary>
    [Serializable]
    public class PellelixObjectException : ApplicationException {
        public PellelixObjectException() {
        }
        public PellelixObjectException(string message) : base(message) { }
        public PellelixObjectException(string message, Exception inner) : base(message, inner) { }
        public PellelixObjectException(Exception inner) : base("", inner) { }
        protected PellelixObjectException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
        public override string Message {
            get {
                StringBuilder sb = new StringBuilder(
                    "The Pellelix Integration Framework was unable to process your request.");
                // The inner-only constructor passes an empty message, so its text gets no Details
                // part.
                if (base.Message.Length != 0) {
                    sb.Append(" Details: ");
                    sb.Append(base.Message);
                }
                var ex = InnerException;
                if (ex != null) {
                    sb.Append(" Cause:");
                    // Walks the whole inner chain, space-separated: an exception wrapping "A",
                    // which wraps "B", ends with " Cause: A B".
                    do {
                        sb.Append(" ");
                        sb.Append(ex.Message);
                        ex = ex.InnerException;
                    } while (ex != null);
                }
                return sb.ToString();
            }
        }
    }
}
