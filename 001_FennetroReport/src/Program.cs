/*
 * Creates the report viewer from four command-line arguments: data file, report file, numeric
 * format and target folder. Any failure, such as a missing argument or a non-numeric format,
 * appears in an error box.
 */
using System;
using System.Windows.Forms;

namespace Fennetro_Report
{
    static class Program
    {
        /// <summary>
        /// Fennetro_Report.exe &lt;data file&gt; &lt;report file&gt; &lt;format&gt; &lt;target folder&gt;
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                new Fennetro_Report_Viewer(args[0], args[1], int.Parse(args[2]), args[3]);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
