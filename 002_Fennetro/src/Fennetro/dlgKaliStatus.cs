/*
 * Holds one label that fills the window and centres its text. It is built in the constructor
 * without a designer method and stays empty until aktuellerStatusGUI is called.
 */
using System;
using System.Windows.Forms;

namespace Fennetro
{
    /// <summary>
    /// Shows the status byte that the calibration loop reports (backgroundWorkerKali_ProgressChanged).
    /// </summary>
    public class dlgKaliStatus : Form
    {
        private Label lbKaliStatus;

        public dlgKaliStatus()
        {
            this.lbKaliStatus = new System.Windows.Forms.Label();
            this.lbKaliStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbKaliStatus.Name = "lbKaliStatus";
            this.lbKaliStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.ClientSize = new System.Drawing.Size(250, 60);
            this.Controls.Add(this.lbKaliStatus);
            this.Name = "dlgKaliStatus";
            this.Text = "Kalibrierung";
        }

        /// <summary>
        /// Replaces the whole label text, so only the latest status shows; 7 gives "Status 7".
        /// </summary>
        public void aktuellerStatusGUI(int nStatus)
        {
            lbKaliStatus.Text = "Status " + nStatus.ToString();
        }
    }
}
