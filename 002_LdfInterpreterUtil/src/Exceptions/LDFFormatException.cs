/*
 * Exception for an LDF file with an invalid format. Its message is fixed text, either alone or
 * placed after caller text and a dash.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace LdfInterpreterUtil.Exceptions
{
    /// <summary>
    /// Exception for invalid LDF file format
    /// </summary>
    [Serializable]
    public class LDFFormatException : Exception, ISerializable
    {
        private const string errorMessage = "LDF file is not correctly formated";

        public LDFFormatException() : base(errorMessage)
        {
        }

        /// <summary>
        /// Example: "Missing header" becomes "Missing header - LDF file is not correctly formated".
        /// </summary>
        public LDFFormatException(string message) : base($"{message} - {errorMessage}")
        {
        }

        /// <summary>
        /// Uses the same message rule and keeps the causing exception as InnerException.
        /// </summary>
        public LDFFormatException(string message, Exception inner) : base($"{message} - {errorMessage}", inner)
        {
        }

        /// <summary>
        /// Deserialization constructor: it also adds the fixed text to info under errorMessage.
        /// </summary>
        protected LDFFormatException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            info.AddValue("errorMessage", errorMessage);
        }
    }
}
