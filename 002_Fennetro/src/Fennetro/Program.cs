/*
 * Starts the WinForms application with Form1 and optionally sets its port and window handle from
 * the command line.
 */
using System;
using System.Windows.Forms;

namespace Fennetro
{
    static class Program
    {
        /// <summary>
        /// O ponto principal para a aplicação.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                string[] args = Environment.GetCommandLineArgs();
                string port = null;
                string WndHandle = "0";
                bool bParameter = false;

                // GetCommandLineArgs puts the executable path at args[0], so two user arguments
                // are needed: a port number, where "3" gives "COM3", and a window handle.
                if (args.Length >= 3)
                {
                    bParameter = true;
                    port = @"COM" + args[1];
                    WndHandle = args[2];
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Form1 f = new Form1(bParameter, port); 

                f.bParameter = bParameter;

                if (bParameter)
                {
			        f.CURRPORT = port;
                }

                // Without arguments the handle stays "0"; a non-numeric handle makes int.Parse
                // throw, and the catch below shows it.
                f.WNDHANDLE = int.Parse(WndHandle);

                Application.Run(f);

            }
            catch(Exception ex)
            {
                    MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
