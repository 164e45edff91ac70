using System;
using System.Threading;

namespace WinFrmTalk.Helper
{
    /// <summary>
    /// Calls the action again and again on its own background thread, sleeping the interval before
    /// each call, until StopPing.
    /// </summary>
    public class LoopCheckThread
    {
        private readonly Action mAction;
        private int interval;
        // The running loop's token: StopPing clears it, so a sleeping loop ends without calling again.
        private object running;

        public LoopCheckThread(Action action)
        {
            mAction = action;
        }

        public void StartLoop(int time)
        {
            interval = time;
            if (running != null)
            {
                return;
            }
            object token = new object();
            running = token;
            new Thread(() => OnLoop(token)) { IsBackground = true, Name = "LoopCheckThread" }.Start();
        }

        public void StopPing()
        {
            running = null;
        }

        private void OnLoop(object token)
        {
            while (running == token)
            {
                Thread.Sleep(interval);
                if (running != token)
                {
                    break;
                }
                try
                {
                    mAction();
                }
                catch (Exception e)
                {
                    LogUtils.Error("LoopCheckThread: " + e);
                }
            }
        }
    }
}
