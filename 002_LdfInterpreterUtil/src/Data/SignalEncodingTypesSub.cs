/*
 * Describes one value range of a signal encoding. It is either a logical value with optional text,
 * a physical range with min, max, scale, offset and optional text, or a bare BCD or ASCII marker.
 * Parse reads one comma-separated line whose first field selects the private constructor that
 * builds the object. Each constructor sets encodingType to match the fields it fills, and all
 * numbers stay as unconverted strings.
 */
using System;
using LdfInterpreterUtil.Exceptions;

namespace LdfInterpreterUtil.Data
{
    /// <summary>
    /// Only the first two members have explicit values; bcd_value and ascii_value follow as 2 and
    /// 3.
    /// </summary>
    public enum EncodingTypes { logical_value = 0, physical_value = 1, bcd_value, ascii_value }

    [Serializable]
    public class SignalEncodingTypesSub
    {
        #region Propriétés

        public EncodingTypes encodingType { get; set; } = EncodingTypes.logical_value;

        public string max_value { get; set; } = null;

        public string min_value { get; set; } = null;

        public string offset { get; set; } = null;

        public string scale { get; set; } = null;

        public string signal_value { get; set; } = null;

        public string text_info { get; set; } = null;
        #endregion

        private SignalEncodingTypesSub(string signal_value) 
        {
            this.signal_value = signal_value;
            this.encodingType = EncodingTypes.logical_value;
        }
        private SignalEncodingTypesSub(string signal_value, string text_info)
        {
            this.signal_value = signal_value;
            this.text_info = text_info;
            this.encodingType = EncodingTypes.logical_value;
        }
        private SignalEncodingTypesSub(string min_value, string max_value, string scale, string offset ) 
        {
            this.min_value = min_value;
            this.max_value = max_value;
            this.scale = scale;
            this.offset= offset;
            this.encodingType = EncodingTypes.physical_value;
        }
        private SignalEncodingTypesSub(string min_value, string max_value, string scale, string offset, string text_info)
        {
            this.min_value = min_value;
            this.max_value = max_value;
            this.scale = scale;
            this.offset = offset;
            this.text_info = text_info;
            this.encodingType = EncodingTypes.physical_value;
        }

        private SignalEncodingTypesSub(EncodingTypes encodingType) {
            this.encodingType = encodingType;
        }

        #region Parsers

        /// <summary>
        /// Returns null, without throwing, when the first field names no known kind. Missing fields
        /// for a known kind throw IndexOutOfRangeException, which is rethrown as LDFFormatException
        /// with the line and a null object.
        /// </summary>
        internal static SignalEncodingTypesSub Parse(string line)
        {
            SignalEncodingTypesSub f = null;
            try
            {
                var x = line.Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                switch (x[0].Trim())
                {
                    case "logical_value":
                        // Splitting into at most three parts keeps commas inside the text:
                        // `logical_value, 0, "Off, idle"` gives value "0" and text `"Off, idle"`.
                        x = line.Trim().Split(new char[] { ',' }, 3, StringSplitOptions.RemoveEmptyEntries);
                        if(x.Length > 2)
                            f = new SignalEncodingTypesSub(x[1].Trim(), x[2].Trim());
                        else
                            f = new SignalEncodingTypesSub(x[1].Trim());
                        break;
                    case "physical_value":
                        // The same idea with six parts: `physical_value, 0, 250, 0.5, -40, "degC"`
                        // gives min "0", max "250", scale "0.5", offset "-40" and the quoted text.
                        x = line.Trim().Split(new char[] { ',' }, 6, StringSplitOptions.RemoveEmptyEntries);
                        if (x.Length > 5)
                            f = new SignalEncodingTypesSub(x[1].Trim(), x[2].Trim(), x[3].Trim(), x[4].Trim(), x[5].Trim());
                        else
                            f = new SignalEncodingTypesSub(x[1].Trim(), x[2].Trim(), x[3].Trim(), x[4].Trim());
                        break;
                    // BCD and ASCII entries carry no further fields; anything after the keyword is
                    // ignored.
                    case "bcd_value":
                        f = new SignalEncodingTypesSub(EncodingTypes.bcd_value);
                        break;
                    case "ascii_value":
                        f = new SignalEncodingTypesSub(EncodingTypes.ascii_value);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                throw new LDFFormatException("Bad Format in the \"Signal_encoding_types Sub\" Section", e)
                                          { Data = { { "line", line }, { "SignalEncodingTypesSub", f } } };
            }
            return f;
        }

        #endregion
    }
}
