/*
 * Command-line caller that matches the first argument and the exact argument count to one
 * RemoteCompilerClient call. It prints each status event, then the returned code with its text,
 * and finally the client's status and exception logs. The code becomes the exit code, and -1 means
 * the arguments did not match.
 */
using System;
using RemoteCompilerClientUtil;
using RemoteCompilerClientUtil.RemoteCompilerServiceReferences;

namespace RemoteCompileExample
{
    /// <summary>
    /// Example caller of RemoteCompilerClient, in place of the COM host:
    ///   compile    FOLDER USER PASSWORD
    ///   usercreate USER PASSWORD COMPANY COMPANYPASSWORD
    ///   userupdate USER PASSWORD COMPANY COMPANYPASSWORD
    ///   userdelete USER COMPANY COMPANYPASSWORD
    /// The exit code is the returned code.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            var client = new RemoteCompilerClient();
            // The handler is attached before any call, so every step is printed, with the percent
            // right-aligned in three places, as in "[ 40%] ...".
            client.StatusUpdate += (sender, e) => Console.WriteLine($"[{e.percent,3}%] {e.status}");

            short code;
            string message = "";
            // With no arguments the empty string matches no case and falls through to the usage
            // text.
            switch (args.Length > 0 ? args[0] : "")
            {
                // The guard also rejects a known verb with the wrong count. For example, "compile
                // FOLDER USER" has three arguments and prints the usage.
                case "compile" when args.Length == 4:
                    // Only Compile fills message. The other calls leave it "", so their result
                    // line ends in a space.
                    code = client.Compile(args[1], args[2], args[3], ref message);
                    break;
                case "usercreate" when args.Length == 5:
                    code = client.UserCreate(new UserData { UserName = args[1], UserPassword = args[2] }, new CompanyCreds { CompanyName = args[3], CompanyPassword = args[4] });
                    break;
                case "userupdate" when args.Length == 5:
                    code = client.UserUpdate(new UserData { UserName = args[1], UserPassword = args[2] }, new CompanyCreds { CompanyName = args[3], CompanyPassword = args[4] });
                    break;
                case "userdelete" when args.Length == 4:
                    code = client.UserDelete(args[1], new CompanyCreds { CompanyName = args[2], CompanyPassword = args[3] });
                    break;
                default:
                    Console.WriteLine("Usage: RemoteCompileExample.exe compile FOLDER USER PASSWORD | usercreate|userupdate USER PASSWORD COMPANY COMPANYPASSWORD | userdelete USER COMPANY COMPANYPASSWORD");
                    // -1 tells a usage error apart from any code the client returns.
                    return -1;
            }

            Console.WriteLine($"code {code}: {client.ErrorCodeToString(code)} {message}");
            Console.WriteLine("### status log ###" + Environment.NewLine + client.GetStatusLogString());
            Console.WriteLine("### exception log ###" + Environment.NewLine + client.GetExceptionLogString());
            // The short code widens to int and becomes the process exit code.
            return code;
        }
    }
}
