/*
 * Settings dialog in which a caller edits five column headings, a station name, a BrAC/BAC
 * conversion factor, a rounding mode and an export folder. Each public property reads or writes
 * its control directly, so the caller sets the properties before showing the dialog and reads them
 * back after it closes with OK. The Ok and Cancel handlers only set DialogResult, which closes the
 * modal dialog. The folder button keeps its choice in a private field rather than in a control.
 */
using System;
using System.Windows.Forms;

namespace Fennetro
{
    public partial class dlgDatenanzeige : Form
    {
        private String PATHEXPORT = "";
        public dlgDatenanzeige()
        {
            InitializeComponent();
        }

        public string column1 { set { dfCol1.Text = value; } get { return dfCol1.Text; } }
        public string column2 { set { dfCol2.Text = value; } get { return dfCol2.Text; } }
        public string column3 { set { dfCol3.Text = value; } get { return dfCol3.Text; } }
        public string column4 { set { dfCol4.Text = value; } get { return dfCol4.Text; } }
        public string column5 { set { dfCol5.Text = value; } get { return dfCol5.Text; } }
        public string polizeistation { set { dfPolizeistation.Text = value; } get { return dfPolizeistation.Text; } }
        public string umrechnungsfaktor { set { dfUmrechnungsfaktor.Text = value; } get { return dfUmrechnungsfaktor.Text; } }
        public string path
        {
            set { PATHEXPORT = value; }
            get { return PATHEXPORT; }
        }

        /// <summary>
        /// Encodes the rounding choice as a string code: "1" for mathematical rounding, "2" for
        /// rounding down, "3" for rounding up, and "" when no button is checked. The setter ignores
        /// any other value, so setting "4" leaves the previous selection as it was.
        /// </summary>
        public string runden
        {
            get
            {
                if (rbRundenMath.Checked)
                    return "1";
                else if (rbAbRunden.Checked)
                    return "2";
                else if (rbAufRunden.Checked)
                    return "3";
                else return "";
            }
            set
            { if (value == "1") rbRundenMath.Checked = true; else if (value == "2") rbAbRunden.Checked = true; else if (value == "3") rbAufRunden.Checked = true; }
        }

        private void pbColHeadersOk_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void pbColHeadersCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void choosePath_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog sourcePath = new FolderBrowserDialog();
                sourcePath.ShowNewFolderButton = true;

                if (sourcePath.ShowDialog() == DialogResult.OK)
                {
                    this.PATHEXPORT = sourcePath.SelectedPath;
                }
                sourcePath.Dispose();
            }
            catch (Exception)
            {
              
            }
        }
    }
}
