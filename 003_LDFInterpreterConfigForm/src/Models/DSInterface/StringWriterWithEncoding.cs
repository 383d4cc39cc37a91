using System.IO;
using System.Text;

namespace LDFInterpreterConfigForm.Models.DSInterface
{
	/// <summary>
	/// A StringWriter that reports the encoding it was given, so an XML declaration written
	/// through it names that encoding.
	/// </summary>
	public class StringWriterWithEncoding : StringWriter
	{
		private readonly Encoding encoding;

		public StringWriterWithEncoding(Encoding encoding)
		{
			this.encoding = encoding;
		}

		public override Encoding Encoding => encoding;
	}
}
