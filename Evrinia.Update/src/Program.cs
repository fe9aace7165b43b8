/*
 * Starts the updater by keeping the command-line arguments in Args and then running MainFm as the
 * only window.
 */
using System;
using System.Windows.Forms;

namespace Evrinia.Update
{
    static class Program
    {
        private static string[] args;
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Stored before the form exists, so code run during its Load can read it.
            Args = args;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainFm());
        }

        /// <summary>
        /// Gets the args.
        /// </summary>
        /// <value>The args.</value>
        public static string[] Args { get { return args; } set { args = value; } }
    }
}
