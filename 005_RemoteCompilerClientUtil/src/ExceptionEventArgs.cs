/*
 * Carries a text message together with the exception that caused it to ExceptionEvent handlers;
 * both values are set in the constructor and can be replaced later through the public setters.
 */
using System;

namespace RemoteCompilerClientUtil
{
    public class ExceptionEventArgs : System.EventArgs
    {
        #region private variables
        private string messageValue; private Exception exceptionValue;
        #endregion

        #region public Methodes
        public string message { get { return messageValue; } set { this.messageValue = value; } }
        public Exception exception { get { return exceptionValue; } set { this.exceptionValue = value; } }
        public ExceptionEventArgs(string message, Exception exception)
        {
            this.message = message;
            this.exception = exception;
        }
        #endregion
    }
}
