using System;
using System.IO;
using System.Windows.Forms;

namespace LDFInterpreterConfigForm
{
    internal static class Program
    {
        /// <summary>
        /// args[0] is the bus configuration XML, optionally followed by -vb6; the ReturnCodes value
        /// is the exit code.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                return (int)ReturnCodes.NoArgsProvided;
            }

            LDFInterpreterConfigurator form = new LDFInterpreterConfigurator();
            try
            {
                form.LoadXML(args);
            }
            catch (FileNotFoundException)
            {
                return (int)ReturnCodes.XmlFileNotFound;
            }
            catch (Exception)
            {
                return (int)ReturnCodes.UnknownException;
            }

            Application.Run(form);
            return (int)ReturnCodes.Success;
        }
    }
}
