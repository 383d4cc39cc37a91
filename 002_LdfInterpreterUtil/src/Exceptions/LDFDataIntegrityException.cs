/*
 * Exception for inconsistent LDF data. Every constructor builds its message from a fixed suffix,
 * used alone or placed after caller text with a dash.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace LdfInterpreterUtil.Exceptions
{
    /// <summary>
    /// Exception for invalid or inconsistent Data in LDF File 
    /// </summary>
    [Serializable]
    public class LDFDataIntegrityException : Exception, ISerializable
    {
        private const string errorMessage = "Data in LDF File is not consistent ";

        public LDFDataIntegrityException() : base(errorMessage)
        {
        }

        /// <summary>
        /// Example: message "Frame A" gives "Frame A - Data in LDF File is not consistent ", which
        /// keeps the constant's trailing space.
        /// </summary>
        public LDFDataIntegrityException(string message) : base($"{message} - {errorMessage}")
        {
        }

        public LDFDataIntegrityException(string message, Exception inner) : base($"{message} - {errorMessage}", inner)
        {
        }

        /// <summary>
        /// Deserialization constructor: the base restores the message and inner exception from
        /// info, and the fixed text is also stored under the key errorMessage.
        /// </summary>
        protected LDFDataIntegrityException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            info.AddValue("errorMessage", errorMessage);
        }
    }
}
