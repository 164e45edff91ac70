/*
 * Runs direct file transfers one at a time from a queue. AddData queues a file, and building a
 * send row starts FileTaskRun on the queue's head. An online send first offers the file to the
 * contact and waits three seconds. If the contact has not accepted it by then, the file goes to
 * the host as offline. When SendFileStart is called, a worker thread logs in, punches a hole to
 * the contact (falling back to relay through the host) and hands over to FileSending. Every finish
 * or cancel removes the head, clears isRunTask and calls FileTaskRun again, so one _client and one
 * running task are shared across the whole queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using TestListView;
using WinFrmTalk.API.p2p;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.Model;

namespace WinFrmTalk.View.list
{
    /// <summary>
    /// Queue of direct file transfers. Only data[0] is driven; SendType, as the row shows it
    /// (FileSend): 0 offline send (handed to the host through "offline_communicate_msg"), 1 online
    /// send (straight to the contact), 2 receive. The transfer's callbacks come on worker threads:
    /// the rows and the queue change on the list's thread (RunOnUi).
    /// </summary>
    public class SendFilesAdapter : IBaseAdapter
    {
        private List<FileSend> data = new List<FileSend>();
        private Thread thSendF;
        /// <summary>
        /// Holds the file ids the contact has accepted. FileTaskRun's timer checks it before
        /// falling back to offline.
        /// </summary>
        private List<string> onlineFile = new List<string>();
        /// <summary>
        /// When set, FileSending sends through the client's host point instead of the contact's own
        /// address.
        /// </summary>
        private bool HolePunchFail = false;
        private SocketLibrary.Client _client;
        public XListView xlvFiles { get; set; }
        /// <summary>
        /// Set while the head has a task under way, so FileTaskRun does not start a second one.
        /// </summary>
        bool isRunTask = false;
        FileSend lastFileSend;
        public SendFilesAdapter()
        {
            Messenger.Default.Register<MessageObject>(this, "online_communicate_msg", (item) =>
            {
                // content carries the accepted file id; FileTaskRun compares it with FileId.
                onlineFile.Add(item.content);
            });
        }
        public override int GetItemCount()
        {
            return data.Count();
        }
        public override Control OnCreateControl(int index)
        {
            FileSend o = data[index];
            SendFileItem fileItem = new SendFileItem();
            fileItem.FileId = o.FileId;
            fileItem.FileName = o.FileName;
            fileItem.SendType = o.SendType;
            fileItem.SendTypeClickAction = SendTypeClickAction;
            fileItem.CancelClickAction = CancelClickAction;
            // FileTaskRun returns at once while a task runs, so building several send rows starts
            // only one. Receive rows wait for the accept click instead.
            if(o.SendType != 2)
            {
                FileTaskRun();
            }
            return fileItem;
        }
        public override int OnMeasureHeight(int index)
        {
            return 60;
        }
        public override void RemoveData(int index)
        {
            data.RemoveAt(index);
        }

        public void AddData(FileSend fileSend)
        {
            data.Add(fileSend);
        }

        private void WriteLog(string msg)
        {
          Console.WriteLine(msg);
        }

        public void SendFileStart(string fileId)
        {
            // Each call starts a new thread. thSendF keeps the latest one so CancelFileSend can
            // abort it.
            thSendF = new Thread(new ParameterizedThreadStart(SendFile));
            thSendF.Start(fileId);
        }

        private void SendFile(object fileId)
        {
            try
            {
                var f_index = data.FindIndex(f => f.FileId.Equals(fileId.ToString()));
                if (f_index < 0)
                {
                    HttpUtils.Instance.ShowTip("SendFile Error: fileSend is null.");
                    return;
                }
                // Counts the one-second ticks spent in the current state. Every step forward
                // resets it to 0.
                int index = 0;
                while (data.Count > 0)
                {
                    if (_client == null)
                    {
                        _client = new SocketLibrary.Client();
                        _client.OnWriteMessage = WriteLog;
                    }
                    // If 11 ticks pass without a step forward outside a transfer, the loop gives
                    // up and falls to the failure path below.
                    if (index > 10 && _client.clientState != SocketLibrary.ClientState.TransferringData)
                        break;
                    switch (_client.clientState)
                    {
                        case SocketLibrary.ClientState.Ready:
                            _client.Login(Applicate.MyAccount.userId, "");

                            _client.Start();
                            // After Start the loop just sleeps, waiting for the client's state to
                            // move on to Logined.
                            _client.clientState = SocketLibrary.ClientState.Logining;
                            index = 0;
                            break;
                        case SocketLibrary.ClientState.Logined:
                            var user = _client.FindUser(data[f_index].Receiver.UserId);

                            _client.HolePunching(user);

                            index = 0;
                            break;
                        case SocketLibrary.ClientState.Punching:
                            // Hole punching gets 6 ticks. After that the send goes through the
                            // host instead of to the contact directly.
                            if (index > 5)
                            {
                                HolePunchFail = true;
                                _client.clientState = SocketLibrary.ClientState.WaitingSend;
                            }
                            break;
                        case SocketLibrary.ClientState.WaitingSend:
                            FileSending(f_index);
                            _client.clientState = SocketLibrary.ClientState.TransferringData;
                            index = 0;
                            // Returns once sending has begun; the transfer's callbacks carry on
                            // from there.
                            return;
                    }
                    Thread.Sleep(1000);
                    index++;
                }
                // No link to the contact came up: the file is withdrawn and leaves the queue.
                var failed = data.Find(f => f.FileId.Equals(fileId.ToString()));
                RunOnUi(() =>
                {
                    // The failure is reported only if the file is still the head, so a file
                    // cancelled in the meantime is not withdrawn twice.
                    if (failed != null && data.IndexOf(failed) == 0)
                    {
                        HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("file_transfer_failed", "文件传输失败") + ": " + failed.FileName);
                        ChatMessageManager.SendUdpCancel(failed.Receiver, failed.FileId);
                        CancelFileSend(failed.FileId);
                    }
                });
            }
            catch (Exception ex)
            {
                // An Abort from CancelFileSend also raises an exception here and ends up logged.
                LogUtils.Log("direct file send: " + ex.Message);
            }
        }

        private void RunOnUi(Action action)
        {
            // The action is dropped when the list is gone or has no handle yet. BeginInvoke queues
            // it without blocking the worker thread.
            if (xlvFiles != null && !xlvFiles.IsDisposed && xlvFiles.IsHandleCreated)
            {
                xlvFiles.BeginInvoke(action);
            }
        }

        private void FileSending(int f_index)
        {
            string remoteAddress = null;
            var user = _client.FindUser(data[f_index].Receiver.UserId);
            // Without a direct link, the address is the server's own host and port.
            if (HolePunchFail)
                remoteAddress = _client.HostPoint.Address.ToString() + ":" + _client.HostPoint.Port;
            else
                remoteAddress = user.Address + ":" + user.Port.ToString();
            var srcFile = data[f_index].FilePath;
            long fileSize = new System.IO.FileInfo(srcFile).Length;
            // The row is fetched once, so every callback updates the same row.
            var crl = xlvFiles.GetItemControl(f_index);
            InteranetEngine.Instance.SendFile(_client, remoteAddress, srcFile, data[f_index].FileId.ToString(),
                Applicate.MyAccount.userId, data[f_index].Receiver.UserId)
                .UpSpeed(speed => RunOnUi(() =>
                {
                    if (crl is SendFileItem s)
                    {
                        s.SendSpeed = speed;
                        Console.WriteLine("speed: " + speed);
                    }
                }))
                .UpProgress(obj =>
                {
                    // Progress arrives as a count of bytes sent, so 512000 of 1024000 gives 0.5.
                    // The fraction is worked out on the worker thread, and only the assignment
                    // runs on the list's thread.
                    double percent = (double)(long)obj / fileSize;
                    RunOnUi(() =>
                    {
                        if (crl is SendFileItem s && _client != null)
                        {
                            s.Percent = percent;
                        }
                    });
                })
                .Execute((state, str) => RunOnUi(() =>
                {
                    str = state ? "传输完成" : "传输失败";
                    Console.WriteLine(str);
                    // CancelFileSend sets _client to null, so a transfer that ends after a cancel
                    // changes nothing.
                    if (_client == null)
                        return;
                    // Only a file that arrived is kept in the chat.
                    if (state)
                    {
                        var fm = ChatMessageManager.SendFileMessage(data[f_index].Receiver, data[f_index].FilePath, data[f_index].FilePath, data[f_index].FileSize,
                            false, true);
                        Messenger.Default.Send(fm, "update_normal_message");
                    }
                    else
                    {
                        HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("file_transfer_failed", "文件传输失败") + ": " + data[f_index].FileName);
                    }
                    // The finished head row and its data are removed together, keeping the row
                    // positions and the queue in step.
                    lastFileSend = data[f_index];
                    this.xlvFiles.RemoveItem(f_index);
                    RemoveData(f_index);
                    if (data.Count == 0)
                    {
                        Messenger.Default.Send(true, "close_send_file_panel");
                    }

                    // The flag is cleared first so that FileTaskRun moves on to the next file.
                    this.isRunTask = false;
                    FileTaskRun();
                }));
        }

        private void ReceiveFile(int f_index, long fileSize)
        {
            // Any earlier client is closed, and a fresh client logs in to take the incoming file.
            _client?.SendCloseUdp();
            _client = new SocketLibrary.Client();
            _client.OnWriteMessage = WriteLog;

            _client.Login(Applicate.MyAccount.userId, "");

            _client.Start();
            var crl = xlvFiles.GetItemControl(f_index);
            InteranetEngine.Instance.ReceFile(_client)
                .UpSpeed(speed => RunOnUi(() =>
                {
                    if (crl is SendFileItem s)
                    {
                        s.SendSpeed = speed;
                        Console.WriteLine("speed: " + speed);
                    }
                }))
                .UpProgress(obj =>
                {
                    double percent = (double)(long)obj / fileSize;
                    RunOnUi(() =>
                    {
                        if (crl is SendFileItem s && _client != null)
                        {
                            s.Percent = percent;
                        }
                    });
                })
                .Execute((success, result) => RunOnUi(() =>
                {
                    // result is the received file's path; the file is kept in the chat as the contact's message.
                    string path = result;
                    result = success ? "传输完成" : "传输失败";
                    Console.WriteLine(result);
                    if (_client == null)
                        return;
                    if (success)
                    {
                        var fm = ChatMessageManager.ReceiveFileMessage(data[f_index].Receiver, path, data[f_index].FileSize);
                        Messenger.Default.Send(fm, "update_normal_message");
                    }
                    else
                    {
                        HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("file_transfer_failed", "文件传输失败") + ": " + data[f_index].FileName);
                    }
                    lastFileSend = data[f_index];
                    this.xlvFiles.RemoveItem(f_index);
                    RemoveData(f_index);
                    // The last file also clears the fallback flag and closes the client's UDP
                    // before the panel closes. Otherwise the next head is started.
                    if (data.Count == 0)
                    {
                        HolePunchFail = false;
                        this._client.SendCloseUdp();
                        Messenger.Default.Send(true, "close_send_file_panel");

                        return;
                    }
                    else
                    {
                        isRunTask = false;
                        FileTaskRun();
                    }
                }));
        }

        private void SendTypeClickAction(string fileId)
        {
            var f_index = data.FindIndex(f => f.FileId.Equals(fileId));
            if (f_index < 0)
            {
                HttpUtils.Instance.ShowTip("SendTypeClickAction Error: fileSend is null.");
                return;
            }

            // Clicking toggles offline and online send (the head, already offered to the contact,
            // is withdrawn and goes through the server); on a receive row it accepts, starting the
            // receiver and then replying "1" to the sender.
            var row = xlvFiles.GetItemControl(f_index) as SendFileItem;
            switch (data[f_index].SendType)
            {
                case 0:
                    data[f_index].SendType = 1;
                    if (row != null) row.SendType = 1;
                    break;
                case 1:
                    data[f_index].SendType = 0;
                    if (row != null) row.SendType = 0;
                    if (f_index == 0)
                    {
                        ChatMessageManager.SendUdpCancel(data[0].Receiver, fileId);
                        Messenger.Default.Send(data[0], "offline_communicate_msg");
                        CancelFileSend(fileId);
                    }
                    break;
                case 2:
                    // One transfer at a time: an offer waits until the files before it are done.
                    if (f_index > 0)
                    {
                        if (row != null) row.SendType = 2;
                        HttpUtils.Instance.ShowTip(LanguageXmlUtils.GetValue("wait_file_transfer", "请等待前面的文件传输完成"));
                        break;
                    }
                    ReceiveFile(f_index, data[f_index].FileSize);
                    ChatMessageManager.SendUdpResult(data[f_index].Receiver, "1", fileId);
                    break;
            }
            return;
        }
        private void CancelClickAction(string fileId)
        {
            // Find returns null when the id has already left the queue, for example after a
            // finish.
            var fileSend = data.Find(f => f.FileId.Equals(fileId));
            if (fileSend == null)
            {
                HttpUtils.Instance.ShowTip("CancelClickAction Error: fileSend is null.");
                return;
            }

            // The contact knows of the head (offered to it) and of its own offers; a send row still
            // waiting just leaves the queue.
            if (data.IndexOf(fileSend) == 0 || fileSend.SendType == 2)
            {
                ChatMessageManager.SendUdpCancel(fileSend.Receiver, fileId);
            }
            CancelFileSend(fileId);
        }

        public void CancelFileSend(string fileId)
        {
            // FindIndex gives -1 for an id no longer queued. The item > 0 test below then does
            // nothing.
            var item = this.data.FindIndex(f => f.FileId.Equals(fileId));
            // Only the head has a transfer running; a waiting row leaves it alone.
            if (item != 0)
            {
                if (item > 0 && xlvFiles != null && !xlvFiles.IsDisposed)
                {
                    this.xlvFiles.RemoveItem(item);
                    RemoveData(item);
                }
                return;
            }
            if (thSendF != null && thSendF.IsAlive)
            {
                // Stops a SendFile loop that is still polling for the head.
                thSendF.Abort();
            }
            if (_client != null)
            {
                _client.SendCloseUdp();
                // Clearing the client makes late transfer callbacks return early.
                _client = null;
            }
            if (xlvFiles != null && !xlvFiles.IsDisposed)
            {
                this.xlvFiles.RemoveItem(item);
                RemoveData(item);
                if (data.Count == 0)
                {
                    Messenger.Default.Send(true, "close_send_file_panel");
                }
            }
            isRunTask = false;
            // Moves straight on to the next queued file, if there is one.
            FileTaskRun();
        }

        private void FileTaskRun()
        {
            if (data.Count > 0)
            {
                if (isRunTask)
                    return;
                switch (data[0].SendType)
                {
                    case 0: //offline: the host sends it through the server
                        // CancelFileSend removes the head and calls back here. A run of offline
                        // files at the front is therefore handed over one after another in a
                        // single chain.
                        Messenger.Default.Send(data[0], "offline_communicate_msg");
                        CancelFileSend(data[0].FileId);
                        return;
                    case 1: //online send
                        // The previous transfer's client is closed, and a fresh one is made. The
                        // one-second Sleep blocks the calling thread.
                        if (_client != null)
                        {
                            HolePunchFail = false;
                            _client.SendCloseUdp();
                            Thread.Sleep(1000);
                            _client = new SocketLibrary.Client();
                            _client.OnWriteMessage = WriteLog;
                        }
                        ChatMessageManager.SendUdpAsk(data[0].Receiver, data[0].FileName, data[0].FileId, data[0].FileSize);
                        var fileId = data[0].FileId;
                        // The timer checks that the same file is still the head, so a file already
                        // finished or cancelled is left alone.
                        Task.Factory.StartNew(() =>
                        {
                            Thread.Sleep(3000);
                            RunOnUi(() =>
                            {
                                if (data.Count > 0 && data[0].FileId.Equals(fileId) && !onlineFile.Contains(fileId))
                                {
                                    // the offer kept for the contact is withdrawn
                                    ChatMessageManager.SendUdpCancel(data[0].Receiver, fileId);
                                    Messenger.Default.Send(data[0], "offline_communicate_msg");
                                    CancelFileSend(fileId);
                                }
                            });
                        });
                        // The head stays running until the timer, a transfer, or a cancel clears
                        // the flag.
                        isRunTask = true;
                        return;
                    case 2: //receive
                        break;
                }
                // A receive head marks the queue busy until the accept click starts ReceiveFile.
                isRunTask = true;
            }
            else
            {
                // With the queue empty, the leftover client's UDP is closed and the fallback flag
                // is reset.
                if (_client != null)
                {
                    HolePunchFail = false;
                    _client.SendCloseUdp();
                }
            }
        }
    }
}
