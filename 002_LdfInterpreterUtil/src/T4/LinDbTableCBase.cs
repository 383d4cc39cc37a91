using System;
using System.Globalization;
using System.Text;

namespace LdfInterpreterUtil.T4
{
    /// <summary>
    /// Base class of the preprocessed templates LinDbTableC and LinDbTableH: collects the written
    /// text.
    /// </summary>
    internal class LinDbTableCBase
    {
        private StringBuilder generationEnvironment;

        /// <summary>
        /// The text written so far
        /// </summary>
        protected StringBuilder GenerationEnvironment
        {
            get { return generationEnvironment ?? (generationEnvironment = new StringBuilder()); }
        }

        /// <summary>
        /// Turns the values that a template writes into text, independent of the local culture
        /// </summary>
        public ToStringInstanceHelper ToStringHelper { get; } = new ToStringInstanceHelper();

        /// <summary>
        /// Appends text to the generated output
        /// </summary>
        public void Write(string textToAppend)
        {
            GenerationEnvironment.Append(textToAppend);
        }

        public class ToStringInstanceHelper
        {
            public string ToStringWithCulture(object objectToConvert)
            {
                return Convert.ToString(objectToConvert, CultureInfo.InvariantCulture);
            }
        }
    }
}
