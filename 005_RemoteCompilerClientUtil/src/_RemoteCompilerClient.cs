/*
 * Declares the dual COM interface through which clients see RemoteCompilerClient: its two events,
 * the two text logs, the compile and user-management calls that return short error codes, and
 * ErrorCodeToString for turning a code into text.
 */
using System;
using System.Runtime.InteropServices;
using RemoteCompilerClientUtil.RemoteCompilerServiceReferences;
using Ionic.Zip;


namespace RemoteCompilerClientUtil{
    /// <summary>
    /// interface for COM-Wraper
    /// </summary>
    [Guid("97E60720-0751-461F-B402-A4E357973094"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public partial interface _RemoteCompilerClient
    {
        // handle events
        event EventHandler<StatusUpdateEventArgs> StatusUpdate;
        event EventHandler<ExceptionEventArgs> ExceptionEvent;
        String statusLog { get; set; }
        String exceptionLog { get; set; }

        // remote commands
        short Compile(String projectPath, String UserName, String UserPassword, ref string message);
        /// <summary>
        /// The returned short is an ErrorNumber ordinal, where 0 means success.
        /// </summary>
        short UserCreate(UserData user, CompanyCreds companyCreds);
        short UserUpdate(UserData user, CompanyCreds companyCreds);
        short UserDelete(String userName, CompanyCreds companyCreds);

        // convenice
        String ErrorCodeToString(short errorCode);
    }
}
