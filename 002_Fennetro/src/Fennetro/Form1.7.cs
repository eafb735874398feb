/*
 * Holds shared static fields and enums of Form1, plus a dialog that shows and edits one stored
 * measurement record through Form1's alco methods. The constructor reads the record length, the
 * table start address and the count of extra fields once, then loads each extra field's 6-byte
 * descriptor into a grid. GetDatensatz computes a record's address, reads it with a first argument
 * of false, puts bytes 1–8 into text boxes and decodes the extra fields into the grid.
 * pbWriteDatensatz_Click rebuilds the record from those boxes and grid cells, writes it with true,
 * then reads it back.
 */
namespace Fennetro
{
    using System;
    using System.Runtime.CompilerServices;
    using System.IO.Ports;
    using System.ComponentModel;
    using System.Windows.Forms;
    
    public partial class Form1 : Form
	{
		private static string[] straAvailPorts = new string[0];
		
		private static string[] straNewPorts = new string[0];
		
		private static bool bNewPorts = false;
		
		private static int iPortFound = -1;
		
		private static DeviceChooser.threads thread_pool = new DeviceChooser.threads();
		
		private static bool bBreakConn = false;
		
		protected static object block = new object();
		
		private static bool bFound = false;
		
		private static bool bMesgBox = false;

		private static bool bAuto = false;
		
		private static string sEinheit = "per mille (BAC)";

		private static int iEinheit = 0;

		public static double umrechnung = 1;

		private static byte MAX_MESSAGE_LEN = 50;

		/// <summary>
		/// Members take the default values, so _String is 0 and _ByteArray is 7.
		/// </summary>
		private enum DatenFormat
		{
			_String,
			_WideString,
			_Zahl1Byte,
			_Zahl2Byte,
			_Zahl3Byte,
			_Date,
			_DateTime,
			_ByteArray
		}

		/// <summary>
		/// GERMAN is set to 1 and each following member is one higher, so ENGLISH is 2 and TURKISH
		/// is 11.
		/// </summary>
		private enum LANGUAGES_FOR_WORK
		{
			GERMAN = 1,
			ENGLISH,
			CZECH,
			PORTUGUESE,
			SLOVAK,
			SPANISH,
			FRENCH,
			SERBIAN,
			BOSNIAN,
			POLISH,
			TURKISH
		}
		
		private delegate void refreshStatusDelegate(int progressBarDaten_Maximum, int progressBarDaten_Value);
	}
	public partial class dlgDebugMessdatensatz : Form
	{
		private Form1 frmMain;
		
		private int Datensatzlänge;
		
		private int MessdatenStartAdresse;
		
		private int AnzahlZusatzSpalten;
		
		/// <summary>
		/// Length, start address and field count are read once here and reused by every later read
		/// and write, so the dialog must be reopened to pick up changed values.
		/// </summary>
		public dlgDebugMessdatensatz(Form1 frm)
		{
			InitializeComponent();
			frmMain = frm;
			Datensatzlänge = frmMain.alcoSetGetMessdatensatz_Länge(false, 0);
			MessdatenStartAdresse = frmMain.alcoSetGetAdresseMessdatentabelle(false, 0);
			AnzahlZusatzSpalten = frmMain.alcoSetGetAnzahlMessdatenzusatzfelder(false, 0);
			if (AnzahlZusatzSpalten > 0)
			{
				// Descriptors are 6 bytes each, so field i starts at iAdresse + (i - 1) * 6; field
				// 3 starts 12 bytes in.
				int iAdresse = frmMain.alcoSetGetAdresseMessdatenZusatzfelderAufbautabelle(false, 0);
				int i;
				for (i = 1; i <= AnzahlZusatzSpalten; i++)
				{
					int iRow = dgvZusatzfelder.Rows.Add(1);
					byte[] baDaten = new byte[6];
					baDaten = frmMain.alcoSetGetEEPromSpeicherbereich(false, iAdresse + ((i - 1) * 6), 6, new byte[0]);
					dgvZusatzfelder.Rows[iRow].Cells["colNr"].Value = i;
					// Descriptor byte 3 is the field's offset in the record, byte 2 its length and
					// byte 4 its type.
					dgvZusatzfelder.Rows[iRow].Cells["colOffset"].Value = (int)baDaten[3];
					dgvZusatzfelder.Rows[iRow].Cells["colLänge"].Value = (int)baDaten[2];
					dgvZusatzfelder.Rows[iRow].Cells["colTyp"].Value = (int)baDaten[4];
					dgvZusatzfelder.Rows[iRow].Cells["colBezeichnung"].Value = frmMain.alcoGetMessdatensatzZusatzfeldBezeichnung(i);
				}
				// Only the value column becomes editable; all other columns stay read-only as the
				// designer set them.
				dgvZusatzfelder.Columns["colWert"].ReadOnly = false;
			}
		}
		
		/// <summary>
		/// Parse and index errors, for example a non-numeric record number, are caught and shown in
		/// a message box.
		/// </summary>
		private void GetDatensatz()
		{
			try
			{
				int iDS = int.Parse(dfDatensatz.Text);
				if (iDS > 0)
				{
					// Record numbers start at 1: with start 100 and length 20, record 3 lies at
					// 100 + 2 * 20 = 140.
					int iAdresse = MessdatenStartAdresse + ((iDS - 1) * Datensatzlänge);
					byte[] baDaten;
					baDaten = frmMain.alcoSetGetEEPromSpeicherbereich(false, iAdresse, Datensatzlänge, new byte[0]);
					// The eight fixed boxes assume the record is at least 8 bytes long; a shorter
					// one throws and lands in the catch.
					df01.Text = baDaten[0].ToString();
					df02.Text = baDaten[1].ToString();
					df03.Text = baDaten[2].ToString();
					df04.Text = baDaten[3].ToString();
					df05.Text = baDaten[4].ToString();
					df06.Text = baDaten[5].ToString();
					df07.Text = baDaten[6].ToString();
					df08.Text = baDaten[7].ToString();
					if (AnzahlZusatzSpalten > 0)
					{
						int i;
						for (i = 1; i <= AnzahlZusatzSpalten; i++)
						{
							string sWert = "";
							// Grid row i - 1 holds field i because the constructor added the rows
							// in that order.
							int iOffset = (int)dgvZusatzfelder.Rows[i - 1].Cells["colOffset"].Value;
							int iLänge = (int)dgvZusatzfelder.Rows[i - 1].Cells["colLänge"].Value;
							int iTyp = (int)dgvZusatzfelder.Rows[i - 1].Cells["colTyp"].Value;
							// Type 1 is a single byte at the offset; every other type is decoded
							// as iLänge bytes of UTF-16 little-endian text.
							if (iTyp == 1)
							{
								sWert = baDaten[iOffset].ToString();
							}
							else
							{
								sWert = System.Text.Encoding.Unicode.GetString(baDaten, iOffset, iLänge);
							}
							dgvZusatzfelder.Rows[i - 1].Cells["colWert"].Value = sWert;
							dgvZusatzfelder.Rows[i - 1].Cells["colWert"].ReadOnly = false;
						}
					}
				}
				else
				{
					MessageBox.Show("Die Messdatensatznummer muss > 0 sein!");
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
		}
		
		private void pbWriteDatensatz_Click(object sender, EventArgs e)
		{
			try
			{
				int iDS = int.Parse(dfDatensatz.Text);
				if (iDS > 0)
				{
					// The new array starts zeroed, so any byte not set by the eight boxes or a
					// field is written as 0.
					byte[] baDatensatz = new byte[Datensatzlänge];
					// byte.Parse rejects anything outside 0–255, which raises the error message in
					// the catch below.
					baDatensatz[0] = byte.Parse(df01.Text);
					baDatensatz[1] = byte.Parse(df02.Text);
					baDatensatz[2] = byte.Parse(df03.Text);
					baDatensatz[3] = byte.Parse(df04.Text);
					baDatensatz[4] = byte.Parse(df05.Text);
					baDatensatz[5] = byte.Parse(df06.Text);
					baDatensatz[6] = byte.Parse(df07.Text);
					baDatensatz[7] = byte.Parse(df08.Text);
					if (AnzahlZusatzSpalten > 0)
					{
						int i;
						for (i = 1; i <= AnzahlZusatzSpalten; i++)
						{
							int iOffset = (int)dgvZusatzfelder.Rows[i - 1].Cells["colOffset"].Value;
							int iLänge = (int)dgvZusatzfelder.Rows[i - 1].Cells["colLänge"].Value;
							string sWert = (string)dgvZusatzfelder.Rows[i - 1].Cells["colWert"].Value;
							int iTyp = (int)dgvZusatzfelder.Rows[i - 1].Cells["colTyp"].Value;
							if (iTyp == 1)
							{
								baDatensatz[iOffset] = byte.Parse(sWert);
							}
							else
							{
								// A value cell never filled or edited is null and is written as a
								// single space.
								if (sWert == null)
								{
									sWert = " ";
								}
								// The field holds iLänge bytes, two per character.
								if (sWert.Length > iLänge / 2)
								{
									// A 10-byte field keeps at most 5 characters; an odd length of
									// 7 keeps 3 characters, or 6 bytes.
									sWert = sWert.Substring(0, iLänge / 2);
								}
								byte[] baWert;
								baWert = System.Text.Encoding.Unicode.GetBytes(sWert);
								// Only the encoded bytes are copied, so shorter text leaves the
								// rest of the field at 0.
								Array.Copy(baWert, 0, baDatensatz, iOffset, baWert.Length);
							}
						}
					}
					int iAdresse = MessdatenStartAdresse + ((iDS - 1) * Datensatzlänge);
					frmMain.alcoSetGetEEPromSpeicherbereich(true, iAdresse, Datensatzlänge, baDatensatz);
					// Reading back after the write shows what the device now holds.
					GetDatensatz();
				}
				else
				{
					MessageBox.Show("Die Messdatensatznummer muss > 0 sein!");
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("fehlerhafte Daten in den Datenfeldern, zugelassene Werte 0-255 \r\n" + ex.ToString());
			}
		}
		
		/// <summary>
		/// Combines bytes 1 and 2 little-endian: df01 = 16 and df02 = 1 give 1 * 256 + 16 = 272;
		/// either box not numeric clears the result.
		/// </summary>
		private void SetMesswert()
		{
			try
			{
				float iWert = int.Parse(df02.Text) * 256 + int.Parse(df01.Text);
				dfMesswert.Text = iWert.ToString();
			}
			catch
			{
				dfMesswert.Text = "";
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
		
		/// <summary>
		/// Bytes 3 to 8 are mirrored unchanged into the day, month, year, hour, minute and second
		/// boxes.
		/// </summary>
		private void df03_TextChanged(object sender, EventArgs e)
		{
			dfTag.Text = df03.Text;
		}
		
		private void df04_TextChanged(object sender, EventArgs e)
		{
			dfMonat.Text = df04.Text;
		}
		
		private void df05_TextChanged(object sender, EventArgs e)
		{
			dfJahr.Text = df05.Text;
		}
		
		private void df06_TextChanged(object sender, EventArgs e)
		{
			dfStunde.Text = df06.Text;
		}
		
		private void df07_TextChanged(object sender, EventArgs e)
		{
			dfMinute.Text = df07.Text;
		}
		
		private void df08_TextChanged(object sender, EventArgs e)
		{
			dfSekunde.Text = df08.Text;
		}
		
		/// <summary>
		/// Keeps space, period, digits and ASCII letters and maps every other byte to "$": 65 gives
		/// "A", 200 gives "$"; text that is not 0–255 throws.
		/// </summary>
		private string GetZeichen(string sFeld)
		{
			string sZeichen = "$";
			byte byWert = byte.Parse(sFeld);
			if (byWert == 32)
			{
				sZeichen = char.ToString((char)byWert);
			}
			else if (byWert == 46)
			{
				sZeichen = char.ToString((char)byWert);
			}
			else if (byWert >= 48 && byWert <= 57)
			{
				sZeichen = char.ToString((char)byWert);
			}
			else if (byWert >= 65 && byWert <= 90)
			{
				sZeichen = char.ToString((char)byWert);
			}
			else if (byWert >= 97 && byWert <= 122)
			{
				sZeichen = char.ToString((char)byWert);
			}
			return sZeichen;
		}
		
		private void pbLesen_Click(object sender, EventArgs e)
		{
			GetDatensatz();
		}
	}
}
