/*
 * Shows one stored measurement record as editable text boxes and writes the edited record back.
 * The constructor copies bytes 1 to 38 of the record into the boxes; byte 0 is neither shown nor
 * written. Setting the Text of df01, df02 and df09 to df12 fires their TextChanged handlers, which
 * fill the read-only boxes with a decoded value. The button parses every box back into the same
 * byte positions and hands the array, the record number and the stored length to
 * form1.WriteMessdatensatz.
 */
using System;
using System.Windows.Forms;

namespace Fennetro
{
    public partial class dlgDebugMessdatensatzAustralien : Form
    {
        /// <summary>
        /// Window that receives the edited record when the write button is clicked.
        /// </summary>
        private Form1 form1;
        /// <summary>
        /// Record length passed in by the caller; it is passed on to WriteMessdatensatz unchanged.
        /// </summary>
        private int Datensatzlänge;

        /// <summary>
        /// speicherBytes needs at least 39 entries, because indexes up to 38 are read.
        /// </summary>
        public dlgDebugMessdatensatzAustralien(Form1 frm, int nMessdatensatzNr, byte[] speicherBytes, int vnDatensatzlänge)
        {
            InitializeComponent();

            form1 = frm;
            Datensatzlänge = vnDatensatzlänge;
            dfDatensatz.Text = nMessdatensatzNr.ToString();
            // The handlers are already wired by InitializeComponent, so this fires SetMesswert
            // while df02 is still empty; the parse fails and shows "error" until the next line
            // sets df02 and recomputes it.
            df01.Text = speicherBytes[1].ToString();
            df02.Text = speicherBytes[2].ToString();
            dfTag.Text = speicherBytes[3].ToString();
            dfMonat.Text = speicherBytes[4].ToString();
            dfJahr.Text = speicherBytes[5].ToString();
            dfStunde.Text = speicherBytes[6].ToString();
            dfMinute.Text = speicherBytes[7].ToString();
            dfSekunde.Text = speicherBytes[8].ToString();
            df09.Text = speicherBytes[9].ToString();
            df10.Text = speicherBytes[10].ToString();
            df11.Text = speicherBytes[11].ToString();
            df12.Text = speicherBytes[12].ToString();
            dfOperator.Text = "";
            // Bytes 13 to 18 become six characters, one char per byte, zero bytes included.
            for (int n = 13; n <= 18; n++) dfOperator.Text += (char)speicherBytes[n];
            dfLoaction.Text = "";
            for (int n = 19; n <= 38; n++) dfLoaction.Text += (char)speicherBytes[n];
        }

        private void SetMesswert()
        {
            try
            {
                // Two bytes form a little-endian value, high byte in df02: for example df02 = 2
                // and df01 = 88 gives 2*256+88 = 600.
                float n = (int.Parse(df02.Text) * 256) + int.Parse(df01.Text);
                dfMesswert.Text = n.ToString();
                // 600, 700 and 900 get their own labels; any other value above 550 gets " error"
                // appended.
                if (n == 600f) dfMesswert.Text = "600 passiv kein ALK";
                else if (n == 700f) dfMesswert.Text = "700 passiv ALK";
                else if (n == 900f) dfMesswert.Text = "900 FTP";
                else if (n > 550f) dfMesswert.Text += " error";
            }
            catch
            {
                // An empty box or non-numeric text in either box lands here.
                dfMesswert.Text = "error";
            }
        }

        private void df01_TextChanged(object sender, EventArgs e)
        {
            SetMesswert();
        }

        private void df02_TextChanged(object sender, EventArgs e)
        {
            SetMesswert();
        }

        private void df09_TextChanged(object sender, EventArgs e)
        {
            // Exact string match, so text such as "01" or " 1" shows "error".
            if (df09.Text == "0") dfVehicleType.Text = "";
            else if (df09.Text == "1") dfVehicleType.Text = "MV";
            else if (df09.Text == "2") dfVehicleType.Text = "CYC";
            else if (df09.Text == "3") dfVehicleType.Text = "HV";
            else if (df09.Text == "4") dfVehicleType.Text = "PPV";
            else if (df09.Text == "5") dfVehicleType.Text = "OTHER";
            else dfVehicleType.Text = "error";
        }

        private void df10_TextChanged(object sender, EventArgs e)
        {
            if (df10.Text == "0") dfLicenseType.Text = "";
            else if (df10.Text == "1") dfLicenseType.Text = "LNR";
            else if (df10.Text == "2") dfLicenseType.Text = "PROV";
            else if (df10.Text == "3") dfLicenseType.Text = "FULL";
            else if (df10.Text == "4") dfLicenseType.Text = "HV";
            else if (df10.Text == "5") dfLicenseType.Text = "OTHER";
            else dfLicenseType.Text = "error";
        }

        private void df11_TextChanged(object sender, EventArgs e)
        {
            if (df11.Text == "0") dfReason.Text = "";
            else if (df11.Text == "1") dfReason.Text = "RBT";
            else if (df11.Text == "2") dfReason.Text = "MVA";
            else if (df11.Text == "3") dfReason.Text = "OTHER";
            else dfReason.Text = "error";
        }

        private void df12_TextChanged(object sender, EventArgs e)
        {
            if (df12.Text == "0") dfGeschlecht.Text = "";
            else if (df12.Text == "1") dfGeschlecht.Text = "Female";
            else if (df12.Text == "2") dfGeschlecht.Text = "Male";
            else if (df12.Text == "3") dfGeschlecht.Text = "Unknown";
            else dfGeschlecht.Text = "error";
        }

        private void pbWriteDatensatz_Click(object sender, EventArgs e)
        {
            try
            {
                // Index 0 stays zero; indexes 1 to 38 mirror the constructor's layout.
                byte[] bytes = new byte[39];
                // byte.Parse throws for values outside 0 to 255 or non-numbers, which shows the
                // message box and writes nothing.
                bytes[1] = byte.Parse(df01.Text); 
                bytes[2] = byte.Parse(df02.Text); 
                bytes[3] = byte.Parse(dfTag.Text);
                bytes[4]= byte.Parse(dfMonat.Text); 
                bytes[5] = byte.Parse(dfJahr.Text); 
                bytes[6] = byte.Parse(dfStunde.Text);
                bytes[7] = byte.Parse(dfMinute.Text); 
                bytes[8] = byte.Parse(dfSekunde.Text); 
                bytes[9] = byte.Parse(df09.Text); 
                bytes[10] = byte.Parse(df10.Text); 
                bytes[11] = byte.Parse(df11.Text);
                bytes[12] = byte.Parse(df12.Text); 
                // Padding with spaces lets Substring read six characters even from shorter text;
                // the padded text stays in the box.
                dfOperator.Text += "      ";
                // The cast keeps only the low 8 bits of each char.
                for (int n = 0; n < 6; n++) bytes[13 + n] = (byte)dfOperator.Text.Substring(n, 1).ToCharArray()[0];
                dfLoaction.Text += "                    ";
                for (int n = 0; n < 20; n++) bytes[19 + n] = (byte)dfLoaction.Text.Substring(n, 1).ToCharArray()[0];
                // Reached only when every field parsed; dfDatensatz must also parse as an int.
                form1.WriteMessdatensatz(int.Parse(dfDatensatz.Text), bytes, Datensatzlänge);
            }
            catch (Exception ex)
            {
                MessageBox.Show("fehlerhafte Daten in den Datenfeldern, zugelassene Werte 0-255 \r\n" + ex.ToString());
            }
        }
    }
}
