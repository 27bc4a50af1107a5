using System;
using System.Windows.Forms;

namespace UtilityApplication
{
    static class Program
    {
        /// <summary>
        /// /format runs Format and /install runs Install, as an installer starts them; with no
        /// switch the utility dialog opens.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "/format")
            {
                new Format().Execute();
            }
            else if (args.Length > 0 && args[0] == "/install")
            {
                new Install().Execute();
            }
            else
            {
                Application.Run(new Interface());
            }
        }
    }
}
