/*
 * Carries one LDF from the command line to the interpreter: its file path, the selected node and
 * the SCI number, with the last two left null by some commands.
 */
namespace LdfInterpreterShell
{
    public class LdfInfo
    {
        public LdfInfo(string ldfFile, string selectedNode, string sciNumber)
        {
            LdfFile = ldfFile;
            SciNumber = sciNumber;
            SelectedNode = selectedNode;
        }

        public string LdfFile { get; set; }
        public string SciNumber { get; set; }
        public string SelectedNode { get; set; }
    }
}
