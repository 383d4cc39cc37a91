// Stand-in for the remote compile server, which compiles the firmware with its own tool chain and
// cannot be had here. It hosts IRemoteCompilerService with ServiceHost on the address that
// RemoteCompilerClient.config gives the client, accepts the company named by its arguments, keeps
// users and uploaded projects in memory, and reports every project of its user as compiled
// successfully: the archive it returns is the one that was uploaded.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.Threading;
using RemoteCompilerClientUtil.RemoteCompilerServiceReferences;

namespace RemoteCompileServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    internal class StandInService : IRemoteCompilerService
    {
        private readonly string companyName;
        private readonly string companyPassword;
        private readonly Dictionary<string, string> users = new Dictionary<string, string>();
        private readonly List<(string User, byte[] Archive)> projects = new List<(string User, byte[] Archive)>();

        public StandInService(string companyName, string companyPassword)
        {
            this.companyName = companyName;
            this.companyPassword = companyPassword;
        }

        private bool IsCompany(CompanyCreds creds) => creds != null && creds.CompanyName == companyName && creds.CompanyPassword == companyPassword;

        private bool IsUser(UserCreds creds) => creds?.UserName != null && users.TryGetValue(creds.UserName, out string password) && password == creds.UserPassword;

        /// <summary>
        /// Project ids start at 1, so 0 never names a project.
        /// </summary>
        private bool IsOwner(UserCreds creds, int idProject) => IsUser(creds) && idProject >= 1 && idProject <= projects.Count && projects[idProject - 1].User == creds.UserName;

        public UploadRequestReturn ProjectUpload(UploadRequest request)
        {
            var archive = new MemoryStream();
            request.Stream.CopyTo(archive);
            if (!IsUser(request.userCreds))
            {
                return new UploadRequestReturn(false, "Access denied", 0);
            }
            projects.Add((request.userCreds.UserName, archive.ToArray()));
            return new UploadRequestReturn(true, "Project received", projects.Count);
        }

        public CompileRequestReturn ProjectCompile(CompileRequest request)
        {
            bool own = IsOwner(request.userCreds, request.idProject);
            return new CompileRequestReturn(own, true, own ? "Compiled" : "Access denied", own);
        }

        public DownloadRequestReturn ProjectDownload(DownloadRequest request)
        {
            bool own = IsOwner(request.userCreds, request.idProject);
            return new DownloadRequestReturn(own, own ? "" : "Access denied", new MemoryStream(own ? projects[request.idProject - 1].Archive : new byte[0]));
        }

        public bool UserCreate(UserData user, CompanyCreds creds)
        {
            if (!IsCompany(creds) || users.ContainsKey(user.UserName))
            {
                return false;
            }
            users[user.UserName] = user.UserPassword;
            return true;
        }

        public bool UserUpdate(UserData user, CompanyCreds creds)
        {
            if (!IsCompany(creds) || !users.ContainsKey(user.UserName))
            {
                return false;
            }
            users[user.UserName] = user.UserPassword;
            return true;
        }

        public bool UserDelete(string userName, CompanyCreds creds) => IsCompany(creds) && users.Remove(userName);

        /// <summary>
        /// Companies are not managed here: the one company is given at the start.
        /// </summary>
        public bool CompanyCreate(CompanyData company, CompanyCreds creds) => false;
    }

    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: RemoteCompileServer.exe <company name> <company password>");
                return 1;
            }

            // The client's configuration beside RemoteCompilerClientUtil.dll names the address and binding.
            string dir = Path.GetDirectoryName(typeof(IRemoteCompilerService).Assembly.Location);
            var config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = Path.Combine(dir, "RemoteCompilerClient.config") }, ConfigurationUserLevel.None);
            var name = ServiceModelSectionGroup.GetSectionGroup(config).Client.Endpoints.OfType<ChannelEndpointElement>()
                .First(e => e.Contract == "RemoteCompilerServiceReferences.IRemoteCompilerService").Name;
            ServiceEndpoint endpoint = new ConfigurationChannelFactory<IRemoteCompilerServiceChannel>(name, config, null).Endpoint;

            var host = new ServiceHost(new StandInService(args[0], args[1]));
            host.AddServiceEndpoint(typeof(IRemoteCompilerService), endpoint.Binding, endpoint.Address.Uri);
            host.Open();
            Console.WriteLine("Listening on " + endpoint.Address.Uri);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
