/*
 * Drives a remote build from a COM-visible object. Compile zips a project folder into an encrypted
 * in-memory archive, uploads it through the static Connections class, polls the server until the
 * build finishes, then downloads the result and extracts it back over the folder. UserCreate,
 * UserUpdate and UserDelete pass user administration to Connections under company credentials.
 * Each of these four operations subscribes to the Connections events on entry and unsubscribes in
 * a finally block, so events raised there during the call land in this instance's logs and reach
 * its own subscribers. Each of the four returns an ErrorNumber ordinal as a short, which
 * ErrorCodeToString turns back into text.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Ionic.Zip;
using System.Configuration;
using System.Collections.Generic;

namespace RemoteCompilerClientUtil
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so COM clients reach the
    /// object only through _RemoteCompilerClient; the ProgId and Guid identify it for COM
    /// registration and late-bound creation.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("RemoteCompilerClientUtil.RemoteCompilerClient")]
    [Guid("078DDC3A-C501-41AB-9274-6F807E8418A3")]
    public class RemoteCompilerClient : _RemoteCompilerClient
    {
        #region private variables
        public static bool success = false;
        /// <summary>
        /// Poll back-off base in milliseconds; the wait before the next poll grows linearly with
        /// the poll number.
        /// </summary>
        private static int waitIntervall = 200;
        /// <summary>
        /// Random extra wait in milliseconds, added in whole units of this value from zero up to
        /// the poll number.
        /// </summary>
        private static int fuzzyIntervall = 100;
        /// <summary>
        /// Used by LoadFolder when packing and by SaveFiles when extracting, so the downloaded
        /// archive is expected to use the same password.
        /// </summary>
        private static String zipPassword = "ZIP_PASSWORD_PLACEHOLDER";

        // ErrorNumber
        enum ErrorNumber
        {
            /// <summary>
            /// Callers receive the ordinals of these members (None = 0 up to AccesDenied = 10), so
            /// inserting or reordering members changes the numbers COM clients see and
            /// ErrorCodeToString decodes.
            /// </summary>
            None, LoadFolderFail, UploadFail, CompilePollFail, CompileFail, DownloadFail, SavingFolderFail, UserCreateFail, UserUpdateFail, UserDeleteFail, AccesDenied
        }
        // Configuration
        private String projectPath;
        /// <summary>
        /// Rebuilt at the start of each Compile call and sent with the upload, every poll and the
        /// download of that run.
        /// </summary>
        private RemoteCompilerServiceReferences.UserCreds userCreds;
        /// <summary>
        /// Upper bound for the compile poll loop; because the loop starts at 1, the server is
        /// polled at most 49 times.
        /// </summary>
        private int maxPolls = 50;
        /// <summary>
        /// Raised for each status step of this instance and for each one forwarded from Connections
        /// while an operation runs.
        /// </summary>
        public event EventHandler<StatusUpdateEventArgs> StatusUpdate;
        public event EventHandler<ExceptionEventArgs> ExceptionEvent;
        /// <summary>
        /// Gains one timestamped line per status update across all calls; nothing in this class
        /// clears it except the public setter.
        /// </summary>
        public String statusLog { get; set; }
        public String exceptionLog { get; set; }
        #endregion

        #region public methodes
        /// <summary>
        /// Opens RemoteCompilerClient.config as a mapped exe configuration without user-level
        /// overrides.
        /// </summary>
        public RemoteCompilerClient()
        {
            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = "RemoteCompilerClient.config" }, ConfigurationUserLevel.None);
        }

        /// <summary>
        /// Packs the folder under the path and sends it to the Compile Server as a *.zip-file. After successful <br/>
        /// compilation the Client donwloads the programable the Server generated and replaces the files under path <br/>
        /// with the one form the Server.
        /// </summary>
        /// <param name = "projectPath" > path to the project files</param>
        public short Compile(String projectPath, String userName, String userPassword, ref String message)
        {
            // Subscribing just before the try lets the finally pair every exit, including each
            // early error return and any exception, with exactly one unsubscribe.
            ListenToConnections(true);
            try
            {
                DateTime startTime = DateTime.Now;
                this.projectPath = projectPath;
                userCreds = new RemoteCompilerServiceReferences.UserCreds();
                userCreds.UserName = userName;
                userCreds.UserPassword = userPassword;

                int projectId = 0;
                // The number sent with each status is a progress value that rises from 0 here to
                // 100 on success; a failure reports a value from the stage it stopped in.
                OnStatusUpdate(new StatusUpdateEventArgs(Strings.StartCompileProcess, 0));

                // Pack
                Stream stream;
                // LoadFolder reports its own exception through ExceptionEvent, so only the error
                // code and the message are set here.
                if (!LoadFolder(projectPath, out stream))
                {
                    OnStatusUpdate(new StatusUpdateEventArgs(Strings.LoadingProjectFolderFailed, 0));
                    message = Strings.LoadingProjectFolderFailed;
                    return (short)ErrorNumber.LoadFolderFail;
                }
                OnStatusUpdate(new StatusUpdateEventArgs(Strings.ProjectFolderLoaded, 10));
                // Upload
                OnStatusUpdate(new StatusUpdateEventArgs(Strings.ProjectUploadStarted, 20));
                // Authenticate and Upload to Server:
                if (!Connections.Upload(userCreds, stream, out projectId, out message))
                {
                    // After a failed upload, a projectId of -1 is reported as an upload failure
                    // and any other value as denied access; in both cases the message Upload
                    // returned is replaced.
                    if(projectId == -1)
                    {
                        OnStatusUpdate(new StatusUpdateEventArgs(Strings.ProjectUploadFailed, 25));
                        message = Strings.ProjectUploadFailed;
                        return (short)ErrorNumber.UploadFail;
                    }else
                    {
                        OnStatusUpdate(new StatusUpdateEventArgs(Strings.AccessDenied, 25));
                        message = Strings.AccessDenied;
                        return (short)ErrorNumber.AccesDenied;
                    }
                
                }
                else
                {
                    // clear variables to clean up memory
                    OnStatusUpdate(new StatusUpdateEventArgs(Strings.ProjectUploadSucceeded, 30));
                    // Drops the reference to the uploaded archive so it can be collected; the same
                    // variable is reused as the out target of Download.
                    stream = null;
                }
                // Compile
                OnStatusUpdate(new StatusUpdateEventArgs(Strings.ProjectCompileStarted, 40));

                bool compileSuccess = false;
                bool compileFinished = false;
                // Each pass asks the server for the build state; a failed request ends the run at
                // once without a retry.
                for (int i = 1; i < maxPolls; i++)
                {
                    if (!Connections.Compile(userCreds, projectId, out compileSuccess, out compileFinished))
                    {
                        // The status text carries the try count, so the third poll of 50 shows
                        // "3\50".
                        OnStatusUpdate(new StatusUpdateEventArgs(Strings.CompilePollTry + i + @"\" + maxPolls, 45));
                        message = Strings.CompilePollFailed;
                        return (short)ErrorNumber.CompilePollFail;
                    }
                    // Once the server reports the build finished, compileSuccess from that same
                    // poll decides the outcome.
                    if (compileFinished){ break; }
                    // whait a short random time
                    Random rand = new Random(DateTime.Now.Millisecond);
                    // Back-off trace: on poll 3 the wait is 3 × 200 ms plus 0 to 3 × 100 ms, so
                    // between 600 and 900 ms; on poll 1 it is 200 or 300 ms.
                    System.Threading.Thread.Sleep(i * waitIntervall + rand.Next(0, i + 1) * fuzzyIntervall);
                }
                // If the loop runs out of polls before the build finishes, compileSuccess holds
                // the value from the last poll.
                if (!compileSuccess)
                {
                    OnStatusUpdate(new StatusUpdateEventArgs(Strings.ProjectCompileFailed, 50));
                    message = Strings.ProjectCompileFailed;
                    return (short)ErrorNumber.CompileFail;
                }
                // Download
                OnStatusUpdate(new StatusUpdateEventArgs(Strings.ProjectCompileSucceeded, 55));
                OnStatusUpdate(new StatusUpdateEventArgs(Strings.ProjectDownloadStarted, 70));
                // On success message keeps whatever Download wrote into it, and Compile hands that
                // back with code None; on failure it is replaced below.
                if (!Connections.Download(userCreds, projectId, out stream, out message))
                {
                    OnStatusUpdate(new StatusUpdateEventArgs(Strings.ProjectDownloadFailed, 75));
                    message = Strings.ProjectDownloadFailed;
                    return (short)ErrorNumber.DownloadFail;
                }
                OnStatusUpdate(new StatusUpdateEventArgs(Strings.ProjectDownloadSucceeded, 85));
                // unpack
                if (!SaveFiles(stream, projectPath))
                {
                    OnStatusUpdate(new StatusUpdateEventArgs(Strings.SavingProjectFolderFailed, 90));
                    message = Strings.SavingProjectFolderFailed;
                    return (short)ErrorNumber.SavingFolderFail;
                }
                OnStatusUpdate(new StatusUpdateEventArgs(Strings.ProjectFolderSavingSucceeded, 95));
                // The time elapsed since startTime is appended as TimeSpan text, such as
                // "00:00:12.3456789".
                OnStatusUpdate(new StatusUpdateEventArgs(Strings.CompileProcessSucceededIn + (DateTime.Now - startTime), 100));
                return (short)ErrorNumber.None;
            }
            finally
            {
                // Runs on every return path and on exceptions, so the static Connections events
                // stop referencing this instance after the call.
                ListenToConnections(false);
            }
        }
        /// <summary>
        /// Unlike Compile this sets no message, so callers learn the outcome from the returned code
        /// or from statusLog.
        /// </summary>
        public short UserCreate(RemoteCompilerServiceReferences.UserData user, RemoteCompilerServiceReferences.CompanyCreds companyCreds)
        {
            ListenToConnections(true);
            try
            {
                OnStatusUpdate(new StatusUpdateEventArgs(Strings.StartUserCreateProcess, 0));
                bool companyAuthenticated;
                if (!Connections.UserCreate(user, companyCreds, out companyAuthenticated))
                {
                    // Connections reports through companyAuthenticated whether the company
                    // credentials were accepted; a rejected company gives AccesDenied, while a
                    // failed request from an accepted company gives UserCreateFail.
                    if(!companyAuthenticated)
                    {
                        OnStatusUpdate(new StatusUpdateEventArgs(Strings.AccessDenied, 25));
                        return (short)ErrorNumber.AccesDenied;
                    }else
                    {
                        OnStatusUpdate(new StatusUpdateEventArgs(Strings.FailedUserCreateProcess, 50));
                        return (short)ErrorNumber.UserCreateFail;
                    }
                
                }
                OnStatusUpdate(new StatusUpdateEventArgs(Strings.DoneUserCreateProcess, 100));
                return (short)ErrorNumber.None;
            }
            finally
            {
                ListenToConnections(false);
            }
        }
        /// <summary>
        /// Same flow as UserCreate, with UserUpdateFail for a failed request after the company was
        /// accepted.
        /// </summary>
        public short UserUpdate(RemoteCompilerServiceReferences.UserData user, RemoteCompilerServiceReferences.CompanyCreds companyCreds)
        {
            ListenToConnections(true);
            try
            {
                OnStatusUpdate(new StatusUpdateEventArgs(Strings.StartUserUpdateProcess, 0));
                bool companyAuthenticated;
                if (!Connections.UserUpdate(user, companyCreds, out companyAuthenticated))
                {
                    if (!companyAuthenticated)
                    {
                        OnStatusUpdate(new StatusUpdateEventArgs(Strings.AccessDenied, 25));
                        return (short)ErrorNumber.AccesDenied;
                    }else
                    {
                        OnStatusUpdate(new StatusUpdateEventArgs(Strings.FailedUserUpdateProcess, 50));
                        return (short)ErrorNumber.UserUpdateFail;
                    }
                }
                OnStatusUpdate(new StatusUpdateEventArgs(Strings.DoneUserUpdateProcess, 100));
                return (short)ErrorNumber.None;
            }
            finally
            {
                ListenToConnections(false);
            }
        }
        /// <summary>
        /// Same flow as UserCreate, but identifies the user only by name.
        /// </summary>
        public short UserDelete(String userName, RemoteCompilerServiceReferences.CompanyCreds companyCreds)
        {
            ListenToConnections(true);
            try
            {
                OnStatusUpdate(new StatusUpdateEventArgs(Strings.StartUserDeleteProcess, 0));
                bool companyAuthenticated;
                if (!Connections.UserDelete(userName, companyCreds, out companyAuthenticated))
                {
                    if (!companyAuthenticated)
                    {
                        OnStatusUpdate(new StatusUpdateEventArgs(Strings.AccessDenied, 25));
                        return (short)ErrorNumber.AccesDenied;
                    }
                    else
                    {
                        OnStatusUpdate(new StatusUpdateEventArgs(Strings.FailedUserDeleteProcess, 50));
                        return (short)ErrorNumber.UserDeleteFail;
                    }
                
                }
                OnStatusUpdate(new StatusUpdateEventArgs(Strings.DoneUserDeleteProcess, 100));
                return (short)ErrorNumber.None;
            }
            finally
            {
                ListenToConnections(false);
            }
        }

        /// <summary>
        /// Casts the code back to ErrorNumber; any number outside 0 to 10, such as 11 or -1, falls
        /// to the default text.
        /// </summary>
        public String ErrorCodeToString(short errorCode)
        {
            switch ((ErrorNumber)errorCode)
                {
                case ErrorNumber.None:
                    return Strings.NoErrorAccrued;
                case ErrorNumber.LoadFolderFail:
                    return Strings.LoadingProjectFolderFailed;
                case ErrorNumber.UploadFail:
                    return Strings.ProjectUploadFailed;
                case ErrorNumber.CompilePollFail:
                    return Strings.CompilePollFailed;
                case ErrorNumber.CompileFail:
                    return Strings.ProjectCompileFailed;
                case ErrorNumber.DownloadFail:
                    return Strings.ProjectDownloadFailed;
                case ErrorNumber.SavingFolderFail:
                    return Strings.SavingProjectFolderFailed;
                case ErrorNumber.UserCreateFail:
                    return Strings.FailedUserCreateProcess;
                case ErrorNumber.UserUpdateFail:
                    return Strings.FailedUserUpdateProcess;
                case ErrorNumber.UserDeleteFail:
                    return Strings.FailedUserDeleteProcess;
                case ErrorNumber.AccesDenied:
                    return Strings.AccessDenied; 
                default:
                    return Strings.NoCorrespondingErrorCodeFound;
                }
        }

        #endregion

        /// <summary>
        /// Reads the downloaded archive from data and extracts it into path, overwriting existing
        /// files; any exception, including a rejected entry, is raised through ExceptionEvent and
        /// turned into false.
        /// </summary>
        private Boolean SaveFiles(Stream data, String path)
        {
            try
            {
                using (ZipFile zip = ZipFile.Read(data))
                {
                    // The shared password is set so that encrypted entries can be extracted.
                    zip.Password = zipPassword;
                    zip.Encryption = Ionic.Zip.EncryptionAlgorithm.WinZipAes256;
                    if (Math.Floor((double)data.Length / 128d) == data.Length) zip.ParallelDeflateThreshold = -1;
                    // Every entry is checked before any is extracted, so one entry that resolves
                    // outside path stops the run before a single file is written.
                    foreach (ZipEntry e in zip)
                    {
                        if (!IsInsideFolder(path, e.FileName))
                        {
                            throw new InvalidDataException("Zip entry points outside of the project folder: " + e.FileName);
                        }
                    }
                    foreach (ZipEntry e in zip)
                    {
                        e.Extract(path, ExtractExistingFileAction.OverwriteSilently);
                    }
                }
                // Rewinds the downloaded stream after reading it.
                data.Position = 0;
                return true;
            }
            catch (Exception exception)
            {
                OnExceptionEvent(new ExceptionEventArgs(Strings.ErrorOnSaveFolderCall, exception));
                return false;
            }
        }
        /// <summary>
        /// Resolves the entry against the base folder and checks the result still lies under it,
        /// ignoring case. The separator appended to the base keeps a sibling such as C:\projX from
        /// matching C:\proj. Example: base C:\proj with entry ..\x.txt resolves to C:\x.txt, which
        /// lacks the C:\proj\ prefix, so false; bin\a.hex resolves to C:\proj\bin\a.hex, so true. A
        /// null or empty base falls back to the current directory.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string entryName)
        {
            string basePath = String.IsNullOrEmpty(baseFolder) ? Directory.GetCurrentDirectory() : Path.GetFullPath(baseFolder);
            basePath = basePath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string target = Path.GetFullPath(Path.Combine(basePath, entryName));
            return target.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Zips the whole folder into a MemoryStream that stays open after the ZipFile is disposed
        /// and is handed to the caller; on any exception it raises ExceptionEvent, sets stream to
        /// null and returns false.
        /// </summary>
        private Boolean LoadFolder(string path, out Stream stream)
        {
            try
            {
                var stream_ = new MemoryStream();
                using (var zip = new ZipFile())
                {
                    // A threshold of -1 turns off DotNetZip's parallel deflate for this archive.
                    zip.ParallelDeflateThreshold = -1;
                    zip.BufferSize = ZipFile.BufferSizeDefault + 13;
                    // The archive comment gets the local time in the general "G" format.
                    zip.Comment = Strings.ZipComment + DateTime.Now.ToString("G");
                    zip.Password = zipPassword;
                    // Entries are encrypted with WinZip AES-256 under the shared password when the
                    // archive is saved.
                    zip.Encryption = Ionic.Zip.EncryptionAlgorithm.WinZipAes256;
                    zip.AddDirectory(path);
                    zip.Save(stream_);
                }
                // Saving leaves the position at the end; rewinding lets the upload read from the
                // first byte.
                stream_.Position = 0;
                stream = stream_;
            }
            catch (Exception exception)
            {
                OnExceptionEvent(new ExceptionEventArgs(Strings.LoadingProjectFolderFailed , exception));
                stream = null;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Appends "time : status" to statusLog before notifying, so the log fills even with no
        /// handler attached; copying the delegate to a local keeps the null check and the call on
        /// one snapshot if a handler unsubscribes between them.
        /// </summary>
        internal virtual void OnStatusUpdate(StatusUpdateEventArgs e)
        {
            statusLog += DateTime.Now + " : " + e.status + Environment.NewLine;
            var handler = StatusUpdate;
            if (handler != null) handler(this, e);
        }
        /// <summary>
        /// Works like OnStatusUpdate but for exceptions, logging the message and the exception's
        /// full ToString text.
        /// </summary>
        internal virtual void OnExceptionEvent(ExceptionEventArgs e)
        {
            exceptionLog += DateTime.Now + " : " + e.message + " : " + e.exception.ToString() + Environment.NewLine;
            var handler = ExceptionEvent;
            if (handler != null) handler(this, e);
        }
        /// <summary>
        /// Subscribes to the static Connections events while one of this instance's calls runs, so
        /// every status and exception raised there during that call is also logged and re-raised by
        /// this instance; once the call returns, nothing static holds the instance any more.
        /// </summary>
        private void ListenToConnections(bool listen)
        {
            if (listen)
            {
                Connections.ExceptionEvent += Connections_ExceptionEvent;
                Connections.StatusUpdate += Connections_StatusUpdate;
            }
            else
            {
                Connections.ExceptionEvent -= Connections_ExceptionEvent;
                Connections.StatusUpdate -= Connections_StatusUpdate;
            }
        }
        /// <summary>
        /// Forwarded events are re-raised with this instance as sender and land in this instance's
        /// logs.
        /// </summary>
        private void Connections_StatusUpdate(object sender, StatusUpdateEventArgs e)
        {
            OnStatusUpdate(e);
        }
        private void Connections_ExceptionEvent(object sender, ExceptionEventArgs e)
        {
            OnExceptionEvent(e);
        }
        /// <summary>
        /// Returns input wrapped in '#', so "abc" gives "#abc#"; no server is contacted.
        /// </summary>
        public String Echo(String input)
        {
            return "#" + input + "#";
        }
        /// <summary>
        /// Each log is null until its first entry.
        /// </summary>
        public String GetExceptionLogString()
        {
            return exceptionLog;
        }
        public String GetStatusLogString()
        {
            return statusLog;
        }
    }
}
