namespace RemoteCompilerClientUtil
{
    /// <summary>
    /// Event payload of one step of a remote call: its readable status and how far, in percent,
    /// the whole call has come.
    /// </summary>
    public class StatusUpdateEventArgs : System.EventArgs
    {
        #region private variables
        private string statusValue; private int percentValue;
        #endregion

        #region public Methodes
        public string status { get { return statusValue; } set { this.statusValue = value; } }
        public int percent { get { return percentValue; } set { this.percentValue = value; } }
        public StatusUpdateEventArgs(string status, int percent)
        {
            this.status = status;
            this.percent = percent;
        }
        #endregion
    }
}
