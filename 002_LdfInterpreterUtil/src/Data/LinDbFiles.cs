namespace LdfInterpreterUtil.Data
{
    /// <summary>
    /// container for lin db table files
    /// </summary>
    public class LinDbFiles
    {
        /// <summary>
        /// content of the .c file
        /// </summary>
        public string linDbTablesC { get; set; } = null;

        /// <summary>
        /// content of the .h file
        /// </summary>
        public string linDbTablesH { get; set; } = null;
    }
}
