/*
 * Outcome codes numbered from 0: Success is 0, the others 1 to 3.
 */
namespace LDFInterpreterConfigForm
{
	internal enum ReturnCodes
	{
		Success,
		XmlFileNotFound,
		UnknownException,
		NoArgsProvided
	}
}
