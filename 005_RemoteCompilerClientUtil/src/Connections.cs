/*
 * Wraps each call to the remote compiler service (project upload, download and compile, and user
 * create, update and delete) in a retry loop. Each try opens a fresh WCF channel and copies the
 * service's reply into out parameters; after a failure the loop waits a growing, randomized delay.
 * GetClient builds the channels by reading the client endpoint from a RemoteCompilerClient.config
 * file next to the calling assembly, and it ties the factory's lifetime to its channel. Before the
 * next try, every failure is reported through two static events, one carrying the exception and
 * one a status message. The retry count and delay steps are static fields shared by all calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Configuration;
using System.Reflection;
using System.IO;
using System.Globalization;
using System.Threading;
using RemoteCompilerClientUtil.RemoteCompilerServiceReferences;

namespace RemoteCompilerClientUtil
{
    /// <summary>
    /// All members are static, so the retry settings and event subscribers are shared by every
    /// caller in the process.
    /// </summary>
    internal class Connections
    {

        /// <summary>
        /// This is the number of tries per call, not extra retries after the first: the loops run i
        /// = 0 through 9 and then give up.
        /// </summary>
        private static int retrys = 10;
        /// <summary>
        /// Base delay step in milliseconds, as Thread.Sleep takes. After failed try i, the wait is
        /// i times this plus a random jitter.
        /// </summary>
        private static int waitIntervall = 100;
        /// <summary>
        /// Jitter step in milliseconds: a random multiple from 0 to i of this is added to the wait.
        /// For i = 3 the wait is 300 plus 0, 100, 200 or 300, so 300 to 600 ms. The first failure
        /// (i = 0) waits 0 ms.
        /// </summary>
        private static int fuzzyIntervall = 100;

        #region event Handling
        /// <summary>
        /// Raised after each failed try with a message holding the try index and the total count.
        /// Because it is static, a handler attached here receives reports from every call.
        /// </summary>
        public static event EventHandler<StatusUpdateEventArgs> StatusUpdate;

        /// <summary>
        /// Raised with the caught exception on each failed try, before the matching status update.
        /// </summary>
        public static event EventHandler<ExceptionEventArgs> ExceptionEvent;
        #endregion

        #region upload

        /// <summary>
        /// Returns the service's Accepted flag, with its message and project id in the out
        /// parameters. After ten failed tries it returns false with an empty message and id -1.
        /// </summary>
        internal static bool Upload(UserCreds uc, Stream stream, out int idProject, out string message)
        {

            for (int i = 0; i < retrys; i++)
            {
                try
                {

                    using (var channel = GetClient<IRemoteCompilerServiceChannel>())
                    {

                        // The same stream object is passed on every try, so it is rewound first:
                        // a retry after a partial send sends the whole project again.
                        stream.Position = 0;
                        UploadRequest request = new UploadRequest(uc, stream);
                        UploadRequestReturn req_ret = channel.ProjectUpload(request);

                        message = req_ret.Message;
                        idProject = req_ret.idProject;
                        return req_ret.Accepted;

                    }
                }
                catch (EndpointNotFoundException e)
                {
                    // An unreachable endpoint ends the call at once without further tries,
                    // returning false, id -1 and the endpoint-not-found text as message.
                    OnExceptionEvent(new ExceptionEventArgs("Error on Upload call", e));
                    OnStatusUpdate(new StatusUpdateEventArgs(
                        String.Format(Strings.ConnectionTryFailed, i, retrys) + Environment.NewLine
                        + Strings.EndpointNotFound, 40));
                    message = Strings.EndpointNotFound;
                    idProject = -1;
                    return false;
                }
                catch (ServerTooBusyException e)
                {
                    // A busy server also stops the loop immediately instead of waiting and trying
                    // again.
                    OnExceptionEvent(new ExceptionEventArgs("Error on Upload call", e));
                    OnStatusUpdate(new StatusUpdateEventArgs(
                        String.Format(Strings.ConnectionTryFailed, i, retrys) + Environment.NewLine + Strings.ServerUnderHeavyLoad, 40));
                    message = Strings.ServerUnderHeavyLoad;
                    idProject = -1;
                    return false;
                }
                catch (Exception e)
                {
                    OnExceptionEvent(new ExceptionEventArgs("Error on Upload call", e));
                    OnStatusUpdate(new StatusUpdateEventArgs(String.Format(Strings.ConnectionTryFailed, i, retrys) + e.Message, 40));
                    // Any other failure is retried after the backoff, including a failed endpoint
                    // lookup thrown from GetClient inside the try. The sleep also runs after the
                    // last try, so with i = 9 the call waits 900 to 1800 ms before returning
                    // false.
                    Random random = new Random(DateTime.Now.Millisecond);
                    Thread.Sleep((i * waitIntervall) + (random.Next(0, i + 1) * fuzzyIntervall));
                }
            }

            message = "";
            idProject = -1;
            return false;
        }

        #endregion 

        #region download

        /// <summary>
        /// Returns Accepted from the reply. The stream is null only when every try threw.
        /// </summary>
        internal static bool Download(UserCreds uc, int idProject, out Stream stream, out string message)
        {

            for (int i = 0; i < retrys; i++)
            {
                try
                {

                    using (var channel = GetClient<IRemoteCompilerServiceChannel>())
                    {

                        DownloadRequest request = new DownloadRequest(idProject, uc);
                        DownloadRequestReturn req_ret = channel.ProjectDownload(request);

                        message = req_ret.Message;
                        // The reply stream is copied into memory before the using block disposes
                        // the channel, so the caller gets data that no longer needs the channel.
                        // An exception while copying is caught and retried like a failed call.
                        var stream_ret = new MemoryStream();
                        req_ret.Stream.CopyTo(stream_ret);
                        stream_ret.Position = 0;
                        stream = stream_ret;
                        return req_ret.Accepted;

                    }
                }
                catch (Exception e)
                {
                    OnExceptionEvent(new ExceptionEventArgs("Error on Download call", e));
                    OnStatusUpdate(new StatusUpdateEventArgs(String.Format(Strings.ConnectionTryFailed, i, retrys) + e.Message, 80));
                    Random random = new Random(DateTime.Now.Millisecond);
                    Thread.Sleep((i * waitIntervall) + (random.Next(0, i + 1) * fuzzyIntervall));
                }
            }

            message = "";
            stream = null;
            return false;
        }

        #endregion

        #region compile

        /// <summary>
        /// Unlike Upload, the return value only reports whether the service was reached. It is true
        /// with the reply's Successful and Done flags, or false with both flags false after ten
        /// failed tries.
        /// </summary>
        internal static bool Compile(UserCreds uc, int idProject, out bool success, out bool done)
        {

            for (int i = 0; i < retrys; i++)
            {
                try
                {
                    // A new channel is created on each try and disposed, as in Upload and Download.
                    using (var channel = GetClient<IRemoteCompilerServiceChannel>())
                    {
                        CompileRequestReturn ret = channel.ProjectCompile(new CompileRequest(idProject, uc));
                        success = ret.Successful;
                        done = ret.Done;

                        return true;
                    }
                }
                catch (Exception e)
                {
                    OnExceptionEvent(new ExceptionEventArgs("Error on Compile call", e));
                    OnStatusUpdate(new StatusUpdateEventArgs(String.Format(Strings.ConnectionTryFailed, i, retrys) + e.Message, 60));
                    Random random = new Random(DateTime.Now.Millisecond);
                    Thread.Sleep((i * waitIntervall) + (random.Next(0, i + 1) * fuzzyIntervall));
                }


            }
            success = false;
            done = false;
            return false;
        }



        #endregion

        #region user handling

        /// <summary>
        /// The return is the service's own answer. connectionFail tells a refusal (false with
        /// connectionFail false) apart from ten failed tries (false with connectionFail true).
        /// </summary>
        internal static bool UserCreate(UserData user, CompanyCreds companyCreds, out bool connectionFail)
        {

            for (int i = 0; i < retrys; i++)
            {
                try
                {
                    using (var channel = GetClient<IRemoteCompilerServiceChannel>())
                    {
                        // Assigned before the call because this path returns. If the call throws,
                        // the next try or the code after the loop assigns it again.
                        connectionFail = false;

                        return channel.UserCreate(user,companyCreds);
                    }
                }
                catch (Exception e)
                {
                    OnExceptionEvent(new ExceptionEventArgs("Error on UserCreate call", e));
                    OnStatusUpdate(new StatusUpdateEventArgs(String.Format(Strings.ConnectionTryFailed, i, retrys) + e.Message, 50));
                    Random random = new Random(DateTime.Now.Millisecond);
                    Thread.Sleep((i * waitIntervall) + (random.Next(0, i + 1) * fuzzyIntervall));
                }


            }
            connectionFail = true;
            return false;

        }

        /// <summary>
        /// Same contract as UserCreate: false with connectionFail false is the service's answer,
        /// and false with connectionFail true means no try got through.
        /// </summary>
        internal static bool UserUpdate(UserData user, CompanyCreds companyCreds, out bool connectionFail)
        {

            for (int i = 0; i < retrys; i++)
            {
                try
                {
                    using (var channel = GetClient<IRemoteCompilerServiceChannel>())
                    {
                        connectionFail = false;
                        return channel.UserUpdate(user, companyCreds);
                    }
                }
                catch (Exception e)
                {
                    OnExceptionEvent(new ExceptionEventArgs("Error on UserUpdate call", e));
                    OnStatusUpdate(new StatusUpdateEventArgs(String.Format(Strings.ConnectionTryFailed, i, retrys) + e.Message, 50));
                    Random random = new Random(DateTime.Now.Millisecond);
                    Thread.Sleep((i * waitIntervall) + (random.Next(0, i + 1) * fuzzyIntervall));
                }


            }
            connectionFail = true;
            return false;

        }

        /// <summary>
        /// Same contract as UserCreate, but the user is identified by name alone.
        /// </summary>
        internal static bool UserDelete(string userName, CompanyCreds companyCreds, out bool connectionFail)
        {

            for (int i = 0; i < retrys; i++)
            {
                try
                {
                    using (var channel = GetClient<IRemoteCompilerServiceChannel>())
                    {
                        connectionFail = false;
                        return channel.UserDelete(userName, companyCreds);
                    }
                }
                catch (Exception e)
                {
                    OnExceptionEvent(new ExceptionEventArgs("Error on UserDelete call", e));
                    OnStatusUpdate(new StatusUpdateEventArgs(String.Format(Strings.ConnectionTryFailed, i, retrys) + e.Message, 50));
                    Random random = new Random(DateTime.Now.Millisecond);
                    Thread.Sleep((i * waitIntervall) + (random.Next(0, i + 1) * fuzzyIntervall));
                }


            }
            connectionFail = true;
            return false;

        }

        #endregion

        #region OperationContext channel creation

        /// <summary>
        /// Builds a new factory and channel on every call, rereading the config file each time.
        /// First throws InvalidOperationException when T has no interface in its own namespace,
        /// when that interface lacks ServiceContractAttribute, or when no client endpoint names the
        /// contract. Callers catch these and retry.
        /// </summary>
        private static T GetClient<T>() where T : IClientChannel
        {
            // Get the path of the referencing assembly's config file 
            // (this is important to assemblies that are not the top-level assembly)
            Uri uri = new Uri(Assembly.GetCallingAssembly().CodeBase);
            string executablePath = Path.GetDirectoryName(uri.LocalPath);
            string configPath = Path.Combine(
                executablePath,
                string.Format(CultureInfo.InvariantCulture, "RemoteCompilerClient.config"));

            //get the channel contract info from the T Type
            var channelType = typeof(T);
            // The first interface of T declared in T's own namespace is taken as the contract. Its
            // ServiceContractAttribute supplies the ConfigurationName that endpoint elements refer
            // to.
            var contractInterfaceType = channelType.GetInterfaces().First(i => i.Namespace == channelType.Namespace);
            var contractAttribute = contractInterfaceType.GetCustomAttributes(typeof(ServiceContractAttribute), false).First() as ServiceContractAttribute;

            // Open the config based on the mapped file
            var config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = configPath }, ConfigurationUserLevel.None);

            // Retrieve the endpoint with the specified contract information
            var group = ServiceModelSectionGroup.GetSectionGroup(config);
            // Endpoints are matched on their Contract value. If several match, the first in file
            // order wins.
            var endpoint = group.Client.Endpoints.OfType<ChannelEndpointElement>().First(e => e.Contract == contractAttribute.ConfigurationName);

            // Passing a null address keeps the endpoint address given in the config.
            var factory = new ConfigurationChannelFactory<T>(endpoint.Name, config, null);

            T channel = factory.CreateChannel();
            // The factory is closed once its channel is, so a call's dispose releases both; the state
            // check keeps the factory's own close of that channel from closing the factory again.
            channel.Closed += (sender, e) => { if (factory.State == CommunicationState.Opened) factory.Close(); };

            return channel;
        }

        /// <summary>
        /// Duplex variant: it uses the same config lookup, but the factory gets the InstanceContext
        /// that receives the service's callbacks. Here the null address comes before the
        /// configuration argument.
        /// </summary>
        private static T GetClient<T>(InstanceContext context) where T : IClientChannel
        {
            // Get the path of the referencing assembly's config file 
            // (this is important to assemblies that are not the top-level assembly)
            Uri uri = new Uri(Assembly.GetCallingAssembly().CodeBase);
            string executablePath = Path.GetDirectoryName(uri.LocalPath);
            string configPath = Path.Combine(
                executablePath,
                string.Format(CultureInfo.InvariantCulture, "RemoteCompilerClient.config"));

            //get the channel contract info from the T Type
            var channelType = typeof(T);
            var contractInterfaceType = channelType.GetInterfaces().First(i => i.Namespace == channelType.Namespace);
            var contractAttribute = contractInterfaceType.GetCustomAttributes(typeof(ServiceContractAttribute), false).First() as ServiceContractAttribute;

            // Open the config based on the mapped file
            var config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = configPath }, ConfigurationUserLevel.None);

            // Retrieve the endpoint with the specified contract information
            var group = ServiceModelSectionGroup.GetSectionGroup(config);
            var endpoint = group.Client.Endpoints.OfType<ChannelEndpointElement>().First(e => e.Contract == contractAttribute.ConfigurationName);

            var factory = new ConfigurationDuplexChannelFactory<T>(context, endpoint.Name, null, config);

            T channel = factory.CreateChannel();
            // The factory is closed once its channel is, so a call's dispose releases both; the state
            // check keeps the factory's own close of that channel from closing the factory again.
            channel.Closed += (sender, e) => { if (factory.State == CommunicationState.Opened) factory.Close(); };

            return channel;
        }

        #endregion

        #region event methods

        internal static void OnStatusUpdate(StatusUpdateEventArgs e)
        {
            // Raised with a null sender, since the events are static; handlers must not expect a
            // source object. Clients unsubscribe when their call ends, so the list is read once.
            var handler = StatusUpdate;
            // Copying to a local first means the null check and the invocation use the same
            // delegate, even if another thread removes the last handler in between.
            if (handler != null)
                handler(null, e);
        }

        /// <summary>
        /// A handler that throws is not caught here. This runs inside the callers' catch blocks, so
        /// its exception leaves the calling method and ends the retry loop.
        /// </summary>
        internal static void OnExceptionEvent(ExceptionEventArgs e)
        {
            var handler = ExceptionEvent;
            if (handler != null)
                handler(null, e);
        }

        #endregion
    }

}
