using System.Reflection;

namespace WELRONIA.Tools
{
    /// <summary>
    /// Company, product and version of the running program, as its project file sets them.
    /// </summary>
    public static class AssemblyInfo
    {
        private static Assembly Program => Assembly.GetEntryAssembly() ?? typeof(AssemblyInfo).Assembly;

        public static string Company => Program.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company;

        public static string Product => Program.GetCustomAttribute<AssemblyProductAttribute>()?.Product;

        public static string Version => Program.GetName().Version.ToString();
    }
}
