/*
 * Keeps a growing list of worker threads, each addressed by the index that add_thread returns.
 * Callers register a delegate first, then start it, abort it with stop_thread, or abort every
 * thread with kill_all, always by that index. Each registration also grows the static
 * oA_workerData array, which every instance shares; a thread's slot holds the last object passed
 * to start_thread for it. The finalizer runs kill_all as well.
 */
using System;
using System.Threading;

namespace DeviceChooser
{
    class threads
    {
        public static object[] oA_workerData = new object[0];

        Thread[] thrA_workers = new Thread[0];

        public threads()
        {
        }

        ~threads()
        {
            kill_all();
        }

        public int add_thread(ParameterizedThreadStart function)
        {
            // Both arrays grow by one, so the new thread's index also addresses its data slot. For
            // example, with two threads registered, the third gets index 2.
            Array.Resize<Thread>(ref thrA_workers, thrA_workers.Length + 1);
            Array.Resize<object>(ref oA_workerData, oA_workerData.Length + 1);

            thrA_workers[thrA_workers.Length - 1] = new Thread(function);

            return thrA_workers.Length - 1;
        }

        public int add_thread(ThreadStart function)
        {
            Array.Resize<Thread>(ref thrA_workers, thrA_workers.Length + 1);
            Array.Resize<object>(ref oA_workerData, oA_workerData.Length + 1);

            thrA_workers[thrA_workers.Length - 1] = new Thread(function);

            return thrA_workers.Length - 1;
        }

        public void start_thread(int thread_number, object data)
        {
            oA_workerData[thread_number] = data;


            // A running thread is left alone, so calling this again only replaces the stored data.
            if (!thrA_workers[thread_number].IsAlive)
            {
                thrA_workers[thread_number].Start(data);
            }
        }

        public void start_thread(int thread_number)
        {
            if (!thrA_workers[thread_number].IsAlive)
            {
                thrA_workers[thread_number].Start();
            }
        }

        public void kill_all()
        {
            
            for (int c = 0; c < thrA_workers.Length; c++)
            {
                if (thrA_workers[c] != null && thrA_workers[c].IsAlive)
                {
                    thrA_workers[c].Abort();
                }
                thrA_workers[c] = null;
            }
            Array.Resize<Thread>(ref thrA_workers, 0);
        }



        public void stop_thread(int thread_number)
        {
            if (thrA_workers[thread_number] != null)
            {
                if (thrA_workers[thread_number].IsAlive)
                {
                    thrA_workers[thread_number].Abort();
                    // The slot is cleared only when the thread was alive; a thread that has
                    // already finished keeps its entry.
                    thrA_workers[thread_number] = null;
                }
            }
        }
    }
}
