/*
 * Runs a given delegate over and over on a separate thread, sleeping Interval milliseconds before
 * each call. StartLoop makes a new thread only when there is none yet or the last one has ended,
 * so repeated calls do not stack threads. StopLoop clears the delegate, and the loop checks it on
 * each pass, so the thread stops after its current sleep.
 */
using System;
using System.Threading;

namespace WinFrmTalk.Meeting
{
    public class LoopMeetTimer
    {
        private Thread mPningThread;
        private ThreadStart mAction;
        private int _interval = 1000;
        public int Interval
        {
            get { return _interval; }
            set
            {
                // Zero or negative values reset to the 1000 ms default, so the loop always waits a
                // positive delay between calls.
                if (value > 0)
                    _interval = value;
                else
                    _interval = 1000;
            }
        }
        //最近一次接收到的时间
        public long LastReceTime { get; set; }

        public LoopMeetTimer(ThreadStart action)
        {
            mAction = action;
        }

        public void StartLoop()
        {
            Console.WriteLine("StartLoop");
            if (mPningThread == null)
            {
                mPningThread = new Thread(OnLoop);
                mPningThread.Start();
            }
            else
            {
                if (!mPningThread.IsAlive)
                {
                    mPningThread = new Thread(OnLoop);
                    mPningThread.Start();
                }
            }
        }

        public void StopLoop()
        {
            Console.WriteLine("StopReconn");
            mAction = null;
        }

        private void OnLoop()
        {
            while (mAction != null)
            {
                Thread.Sleep(Interval);
                mAction?.Invoke();
            }
        }
    }
}
