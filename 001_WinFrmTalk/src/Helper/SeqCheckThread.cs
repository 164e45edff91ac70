/*
 * Runs one callback over and over on a separate thread, sleeping INTERVAL milliseconds before each
 * call. StartLoop sets the interval and starts a thread only if none is running. StopLoop aborts a
 * running thread and clears the callback. Clearing the callback also ends OnLoop, because OnLoop
 * loops only while a callback is set.
 */
using System.Threading;

namespace WinFrmTalk.Helper
{
    public class SeqCheckThread
    {
        private Thread mPningThread;
        private ThreadStart mAction;//执行的方法
        private int INTERVAL = 10;//睡眠时间

        public SeqCheckThread(ThreadStart action)
        {
            mAction = action;
        }
        //开启线程
        public void StartLoop(int time)
        {
            //立马开启
            LogUtils.LogSerial("SocketPingThread StartPing");
            INTERVAL = time;
            if (mPningThread == null)
            {
                mPningThread = new Thread(new ThreadStart(OnLoop));
                mPningThread.Start();
            }
            else if (!mPningThread.IsAlive)
            {
                mPningThread = new Thread(new ThreadStart(OnLoop));
                mPningThread.Start();
            }
        }
        //关闭线程
        public void StopLoop()
        {
            //立马停止
            if (IsAlive())
            {
                mPningThread.Abort();
            }
            LogUtils.LogSerial("SocketPingThread StopPing");
            // Because the callback is cleared for good, a StartLoop on this same object after
            // StopLoop starts a thread that exits at once; a new SeqCheckThread is needed.
            mAction = null;
        }
        /// <summary>
        /// 判断线程是否存活
        /// </summary>
        internal bool IsAlive()
        {
            return mPningThread != null && mPningThread.IsAlive;
        }
        /// <summary>
        /// 執行次线程
        /// </summary>
        private void OnLoop()
        {
            while (mAction != null)
            {
                Thread.Sleep(INTERVAL);
                // The callback is read again after the sleep, so a StopLoop made during the sleep
                // skips this last call.
                mAction?.Invoke();
            }
        }
    }
}
