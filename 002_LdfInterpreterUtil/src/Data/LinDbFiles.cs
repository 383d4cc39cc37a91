namespace LdfInterpreterUtil.Data
{
    /// <summary>
    /// container for lin db table files
    /// </summary>
    public class LinDbFiles
    {
        /// <summary>
        /// .c file name
        /// </summary>
        public string linDbTablesC { get; set; } = null;

        /// <summary>
        /// .h file name
        /// </summary>
        public string linDbTablesH { get; set; } = null;
    }
}
