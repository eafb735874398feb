/*
 * Runs a calibration on a BackgroundWorker: it sends the byte 83 through form1._SendTo, then reads
 * status bytes from form1.serialPortAlco and reports each one as a new CurrentState via
 * ReportProgress. Two consecutive 255 bytes end the run, while a lone 255 is dropped. Cancellation
 * also ends the loop, and errors are logged through form1 and rethrown.
 */
using System;
using System.ComponentModel;
using System.Threading;

namespace Fennetro
{
    class Kalibrierung
    {
        public Form1 form1;

        public class CurrentState
        {
            public int nStatus = -1;
        };

        public void loopKalibrierung(BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                // invoke calibration
                CurrentState state = new CurrentState();
                form1._SendTo(83, new byte[1] { 83 }, 1);

                // Remembers that the previous byte was 255, e.g. 5, 255, 7, 255, 255 reports 5, 7
                // and then 255 before stopping.
                bool bo255 = false;
                while (true)
                {
                    // receive serial port
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        break;
                    }
                    if (form1.serialPortAlco.BytesToRead > 0)
                    {
                        byte n = (byte)form1.serialPortAlco.ReadByte();
                        if (n == 255)
                        {
                            if (bo255)
                            {
                                state = new CurrentState();
                                state.nStatus = n;
                                worker.ReportProgress(0, state);
                                break;
                            }
                            bo255 = true;
                        }
                        else
                        {
                            bo255 = false;
                            state = new CurrentState();
                            state.nStatus = n;
                            worker.ReportProgress(0, state);
                        }
                    }
                    else
                    {
                        // When nothing is waiting, sleeps 200 ms before checking cancellation and
                        // the port again.
                        Thread.Sleep(200);
                    }
                }
            }
            catch (Exception e1)
            {
                form1.errorlog("Fehler bei der Kalibrierung", e1, false);
                throw;
            }
        }
    }
}
