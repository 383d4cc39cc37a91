using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using RemoteCompilerClientUtil;
using RemoteCompilerClientUtil.RemoteCompilerServiceReferences;
using Xunit;

namespace LdfInterpreter.Tests
{
    /// <summary>
    /// RemoteCompilerClient called as the example program calls it, against the stand-in server
    /// on the address of RemoteCompilerClient.config.
    /// </summary>
    [Collection("RemoteCompiler")]
    public class RemoteCompilerTests
    {
        /// <summary>
        /// The server process gets the same name and password on its command line, so this pair is
        /// the one it accepts; any other pair gets code 10.
        /// </summary>
        private static readonly CompanyCreds Company = new CompanyCreds { CompanyName = "ACME", CompanyPassword = "secret" };

        /// <summary>
        /// Every instance uses the same address, so the Collection attribute keeps these tests from
        /// running in parallel.
        /// </summary>
        private sealed class StandInServer : IDisposable
        {
            private readonly Process process;

            public StandInServer()
            {
                process = Process.Start(new ProcessStartInfo("mono", $"\"{Path.Combine(Shell.Dir, "RemoteCompileServer.exe")}\" ACME secret")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                });
                // Reading the first output line blocks until the server is listening, so no call
                // in the test races its startup; only the prefix is checked, not the port.
                Assert.StartsWith("Listening on http://127.0.0.1:", process.StandardOutput.ReadLine());
            }

            public void Dispose()
            {
                // Waiting for exit after the kill lets the port be released before the next test
                // starts a new server.
                process.Kill();
                process.WaitForExit();
            }
        }

        /// <summary>
        /// Returns the client's result code, for example 0 for success and 10 for "Access denied on
        /// Server.".
        /// </summary>
        private static short CreateUser(RemoteCompilerClient client, string name, string password, CompanyCreds company = null) =>
            client.UserCreate(new UserData { UserName = name, UserPassword = password }, company ?? Company);

        [Fact]
        public void UserCallsNeedTheCompanyCredentials()
        {
            using (new StandInServer())
            {
                var client = new RemoteCompilerClient();
                Assert.Equal(0, CreateUser(client, "alice", "pw"));
                Assert.Equal(10, CreateUser(client, "bob", "pw", new CompanyCreds { CompanyName = "ACME", CompanyPassword = "wrong" }));
                Assert.Equal(0, client.UserUpdate(new UserData { UserName = "alice", UserPassword = "pw2" }, Company));
                Assert.Equal(0, client.UserDelete("alice", Company));
                // The server refuses a user that is gone: the client reports a refusal.
                Assert.Equal(10, client.UserDelete("alice", Company));
            }
        }

        [Fact]
        public void CompileUploadsCompilesAndUnpacksOverTheFolder()
        {
            string project = Shell.TempDir();
            Directory.CreateDirectory(Path.Combine(project, "src"));
            File.WriteAllText(Path.Combine(project, "main.c"), "int main(void) { return 0; }\n");
            File.WriteAllText(Path.Combine(project, "src", "lin_db_tables.h"), "#define LIN_BUS_MAX 1\n");
            using (new StandInServer())
            {
                var client = new RemoteCompilerClient();
                CreateUser(client, "carol", "pw");
                var steps = new System.Collections.Generic.List<int>();
                client.StatusUpdate += (sender, e) => steps.Add(e.percent);
                string message = null;
                Assert.Equal(0, client.Compile(project, "carol", "pw", ref message));
                // These are the client's StatusUpdate percentages in order; adding, dropping or
                // reordering a phase changes this list.
                Assert.Equal(new[] { 0, 10, 20, 30, 40, 55, 70, 85, 95, 100 }, steps);
                string log = client.GetStatusLogString();
                Assert.Contains("Client upload of project succeeded.", log);
                Assert.Contains("Client Download of compiled Project succeeded.", log);
                Assert.Contains("Saving Project Folder succeeded", log);
                Assert.Null(client.GetExceptionLogString());
            }
            // The compiled download is unpacked over the folder, so it ends up with exactly the
            // two uploaded files and no new ones.
            Assert.Equal(new[] { "main.c", Path.Combine("src", "lin_db_tables.h") },
                         Directory.GetFiles(project, "*", SearchOption.AllDirectories).Select(f => f.Substring(project.Length + 1)).OrderBy(f => f));
            Assert.Equal("#define LIN_BUS_MAX 1\n", File.ReadAllText(Path.Combine(project, "src", "lin_db_tables.h")));
        }

        [Fact]
        public void CompileWithAWrongPasswordIsRefusedAtUpload()
        {
            using (new StandInServer())
            {
                var client = new RemoteCompilerClient();
                CreateUser(client, "dave", "pw");
                string message = null;
                Assert.Equal(10, client.Compile(Shell.TempDir(), "dave", "wrong", ref message));
                Assert.Equal("Access denied on Server.", message);
            }
        }

        [Fact]
        public void WithoutServerUploadFailsAndTheReasonIsLogged()
        {
            var client = new RemoteCompilerClient();
            string message = null;
            // Code 2 is "Client upload of project failed.", because nothing is listening.
            Assert.Equal(2, client.Compile(Shell.TempDir(), "erin", "pw", ref message));
            string log = client.GetExceptionLogString();
            Assert.Contains("Connection refused", log);
            // The user calls try ten times before they give up; a client logs its own calls only.
            var other = new RemoteCompilerClient();
            // Code 7 is "/nOperation create User failed.", returned once the retries run out.
            Assert.Equal(7, CreateUser(other, "erin", "pw"));
            Assert.Contains("Error on UserCreate call", other.GetExceptionLogString());
            // The first client's exception log is unchanged, so the second client's failure was
            // not written into it.
            Assert.Equal(log, client.GetExceptionLogString());
        }

        [Fact]
        public void ErrorCodesAndEcho()
        {
            var client = new RemoteCompilerClient();
            // These strings are compared character for character, spelling and the literal "/n"
            // prefix included; the index is the code, and 11 gives the not-found text.
            Assert.Equal(new[]
            {
                "No Error accured", "Loaded new Project Fodler Failed", "Client upload of project failed.", "compile process failed on compile result poll.",
                "Server compile process failed.", "Download of compiled Project failed.", "Saving Folder operation failed", "/nOperation create User failed.",
                "/nOperation update User failed.", "/nOperation delete User failed.", "Access denied on Server.", "No corresponding Error Code found",
            }, Enumerable.Range(0, 12).Select(code => client.ErrorCodeToString((short)code)));
            Assert.Equal("#x#", client.Echo("x"));
        }
    }
}
