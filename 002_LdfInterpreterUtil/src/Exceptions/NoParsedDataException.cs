/*
 * Exception for a generation attempt made without parsed data. Every message reuses a fixed
 * explanation, placed after any caller text with a dash.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace LdfInterpreterUtil.Exceptions
{
    /// <summary>
    /// Exception when no parsed data is given
    /// </summary>
    [Serializable]
    public class NoParsedDataException : Exception, ISerializable
    {
        private const string errorMessage = "Parsed Data is needed for generation";

        public NoParsedDataException() : base(errorMessage)
        {
        }

        /// <summary>
        /// Example: "Tables" becomes "Tables - Parsed Data is needed for generation".
        /// </summary>
        public NoParsedDataException(string message) : base($"{message} - {errorMessage}")
        {
        }

        /// <summary>
        /// Wraps a lower-level failure as InnerException and keeps the same message format.
        /// </summary>
        public NoParsedDataException(string message, Exception inner) : base($"{message} - {errorMessage}", inner)
        {
        }

        /// <summary>
        /// Deserialization constructor: the base restores state, and the fixed text is stored in
        /// info under errorMessage.
        /// </summary>
        protected NoParsedDataException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            info.AddValue("errorMessage", errorMessage);
        }
    }
}
