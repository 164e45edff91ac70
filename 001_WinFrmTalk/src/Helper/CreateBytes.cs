/*
 * Detects whether the same phone number is already logged in by another running copy of this
 * program. Each process opens a 4-byte shared-memory segment named "login_" plus its own process
 * ID and stores the phone's hash code there. LogIned reads the segments of other processes with
 * the same name. On a match it brings that process's window to the front and returns true;
 * otherwise it records its own code and returns false.
 */
using ScreenshotTool;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using WinFrmTalk.Communicate;

namespace WinFrmTalk.Helper
{
    public class CreateBytes
    {
        /// <summary>
        /// Built once in the static constructor and shared by every caller through Instance.
        /// </summary>
        private static readonly CreateBytes instance;
        private ShareMem shareMem;
        private bool isInit;
        private string ProcessName;
        private int ProcessId;

        static CreateBytes()
        {
            instance = new CreateBytes();
        }

        private CreateBytes()
        {
            shareMem = new ShareMem();
            Process current = Process.GetCurrentProcess();
            ProcessName = current.ProcessName;
            ProcessId = current.Id;
            // The segment name uses this process's ID, which lets peers find it later; a zero
            // result from Init is treated as success.
            isInit = shareMem.Init("login_" + ProcessId, 4) == 0;
        }
        public static CreateBytes Instance
        {
            get
            {
                return instance;
            }
        }

        public bool LogIned(string phone)
        {
            List<int> list = new List<int>();
            Process[] processes = Process.GetProcesses();
            // Collects the IDs of other processes with the same name, leaving out the current one.
            for (int i = 0; i < processes.GetLength(0); i++)
            {
                if (processes[i].ProcessName.Equals(ProcessName))
                {
                    int id = processes[i].Id;
                    if (id != ProcessId)
                    {
                        list.Add(id);
                    }
                }
            }

            // Retries opening the segment in case construction failed; if it still fails, the
            // check reports false.
            if (!isInit)
            {
                isInit = shareMem.Init("login_" + ProcessId, 4) == 0;
            }
            if (!isInit)
            {
                return false;
            }
            int l = phone.GetHashCode();
            // With no peers running, the code is saved so later copies can find it.
            if (UIUtils.IsNull(list))
            {
                SaveCurrtLogin(l);
                return false;
            }

            for (int i = 0; i < list.Count; i++)
            {
                // A matching peer is brought to the front (show mode 1 restores it to normal
                // size), and true lets the caller stop its own login.
                if (ReadLoginCode(list[i]) == l)
                {
                    Process[] ps = Process.GetProcesses();
                    for (int j = 0; j < ps.Length; j++)
                    {
                        if (list[i] == ps[j].Id)
                        {
                            IntPtr handle = ps[j].MainWindowHandle;
                            Win32.SetForegroundWindow(handle);
                            Win32.ShowWindowAsync(handle, 1);
                        }
                    }
                    return true;
                }
            }
            SaveCurrtLogin(l);
            return false;
        }

        private void SaveCurrtLogin(int code)
        {
            if (shareMem.Init("login_" + ProcessId, 4) == 0)
            {
                byte[] bytes = this.IntToByteArray(code);
                shareMem.Write(bytes, 0, 4);
            }
        }

        /// <summary>
        /// Opens a peer's segment through the same naming scheme and returns 0 when Init does not
        /// return 0.
        /// </summary>
        private int ReadLoginCode(int PId)
        {
            if (shareMem.Init("login_" + PId, 4) == 0)
            {
                byte[] bytesValue = new byte[4];
                shareMem.Read(ref bytesValue, 0, 4);
                return this.ByteArrayToInt(bytesValue);
            }
            return 0;
        }

        /// <summary>  
        /// 把int数据转换成byte数组  
        /// </summary>  
        public byte[] IntToByteArray(int i)
        {
            byte[] result = new byte[4];

            // Writes the most significant byte first: 0x01020304 becomes {1, 2, 3, 4}.
            result[0] = (byte)((i >> 24) & 0xFF);
            result[1] = (byte)((i >> 16) & 0xFF);
            result[2] = (byte)((i >> 8) & 0xFF);
            result[3] = (byte)(i & 0xFF);
            return result;
        }

        /// <summary>  
        /// 把byte转化成int 数据  
        /// </summary>  
        public int ByteArrayToInt(byte[] bytes)
        {
            int number = 0;
            for (int i = 0; i < 4; i++)
            {
                // Reverses IntToByteArray and needs at least 4 bytes: {0xFF, 0xFF, 0xFF, 0xFF}
                // builds 0xFF shifted by 24 as a negative int, and the sum comes to -1.
                int shift = (3 - i) * 8;
                number += (bytes[i] & 0xFF) << shift;
            }
            return number;
        }
    }
}
