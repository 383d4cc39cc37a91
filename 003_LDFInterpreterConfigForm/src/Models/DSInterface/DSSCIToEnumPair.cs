/*
 * Pairs an SCI bus number with an enum name, shown as "SCI - Enum".
 */
namespace LDFInterpreterConfigForm.Models.DSInterface
{
	public class DSSCIToEnumPair
	{
		public string Enum { get; set; }

		public int SCI { get; set; }

		public override string ToString()
		{
			return $"{SCI} - {Enum}";
		}
	}
}
