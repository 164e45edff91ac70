/*
 * Tracks per-contact message sequence numbers so that messages missed in a chat or group can be
 * found and fetched again. CheckSeqNo gets each received number. It moves the stored maximum,
 * records any gap as a comma-separated lost list in memory and in the friend table, and stores a
 * gap of 50 or more as a roam task instead. CheckThreadStart preloads contacts with pending lost
 * numbers and starts two polling loops that call CheckLoseSeqNos: a 3000 ms offline loop that
 * checks once and stops, and a 6000 ms online loop. RequestFillMessage pulls the lost numbers from
 * the server, trims the lost list and hands the returned messages to ChatMessageManager.
 * ExitSeqCheck stops both loops and clears all maps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WinFrmTalk.Model;
using WinFrmTalk.Model.dao;

namespace WinFrmTalk.Helper
{
    public class SeqNoManager
    {
        /// <summary>
        /// 检测离线消息线程主要的睡眠时间
        /// </summary>
        private const int DELAY_CHECK_SLEEP = 3000;
        /// <summary>
        /// Raised by StartSingleTask (from CheckThreadStart) and lowered by ReleaseSingleTask.
        /// While it is true, AddMessage records each contact whose message carries a positive
        /// seqNo.
        /// </summary>
        private bool isWaitGetLasRequestResponse = false;
        /// <summary>
        /// 检测离线消息线程线程
        /// </summary>
        private SeqCheckThread seqNoDelayThread;
        /// <summary>
        /// 检测在线消息线程
        /// </summary>
        private SeqCheckThread seqNoOnlineThread;
        /// <summary>
        /// 检测在线消息线程主要的睡眠时间
        /// </summary>
        private const int ONLINE_CHECK_SLEEP = 6000;
        private static readonly SeqNoManager instance;//静态实例

        //离线消息线程更新一次间隔
        private long lastDelayMsgTimeSend;
        //在线消息线程更新一次间隔
        private long lastMsgTimeSend;
        /// <summary>
        /// Used as a set of user ids. AddMessage stores the value 1 under each id, and
        /// GetWaitLastChatMessage tests only whether the key is present.
        /// </summary>
        WinFrmTalk.Model.local.DictionaryEx<string, int> waitGetLasRequestResponseReceivedMsg = new WinFrmTalk.Model.local.DictionaryEx<string, int>();//getLast接口调用期间收到了
        /// <summary>
        /// Entries come from the friend table: CheckThreadStart adds the contacts with lost seqNos,
        /// CheckSeqNo the others on their first message; CheckLoseSeqNos scans nothing but this map.
        /// </summary>
        Dictionary<string, JXSeqNoModel> jxSeqNoModelMap = new Dictionary<string, JXSeqNoModel>();//这个Map用于接受到消息之后更新seqNo
        //getLast接口调用期间创建了任务，存起来，稍后调用
        Dictionary<string, MsgRoamTask> getLastCallbackTask = new Dictionary<string, MsgRoamTask>();
        /// <summary>
        /// The static constructor creates the single instance before first use. The private
        /// constructor keeps other code from making more, so every caller shares these maps and
        /// loops.
        /// </summary>
        static SeqNoManager()
        {
            instance = new SeqNoManager();
        }
        private SeqNoManager()
        {
        }
        public static SeqNoManager Instance
        {
            get
            {
                return instance;
            }
        }
        //MsgSeqManager
        public void CheckThreadStart()
        {
            //进页面的时候需要补消息，接口补充好消息之后再去做长连接\补离线消息的操作
            StartSingleTask();
            LogUtils.LogSerial("长连接连上，遍历本地好友群组，将lostSeqNos不为空的对象更新到内存中");
            // The map is rebuilt from table fields only. Models from an earlier run are discarded
            // together with their isGetLostSeqNo and UpdatingNos, and the new models keep the
            // model's defaults for those two fields.
            jxSeqNoModelMap.Clear();
            List<Friend> list = FriendDao.Instance.GetAllFriends();
            foreach (Friend friend in list)
            {
                //把lostSeqNos不为null的对象更新到内存中
                if (!UIUtils.IsNull(friend.LoseSeqNos))
                {
                    JXSeqNoModel model = new JXSeqNoModel();
                    model.UserId = friend.UserId;
                    model.MaxSeqNo = friend.MaxSeqNo;
                    model.isGroup = friend.IsGroup;
                    model.LoseSeqNos = friend.LoseSeqNos;
                    jxSeqNoModelMap[friend.UserId] = model;
                }
            }
            LogUtils.LogSerial("本地遍历完成，开启检测线程");
            //开启检测线程
            if (seqNoDelayThread == null)
            {
                seqNoDelayThread = new SeqCheckThread(new System.Threading.ThreadStart(LoopCheckDelay));
                seqNoDelayThread.StartLoop(DELAY_CHECK_SLEEP);
            }
            else if (!seqNoDelayThread.IsAlive())
            {
                seqNoDelayThread = new SeqCheckThread(new System.Threading.ThreadStart(LoopCheckDelay));
                seqNoDelayThread.StartLoop(DELAY_CHECK_SLEEP);
            }
            // The online loop runs until ExitSeqCheck. The offline loop stops itself after its one
            // check and sets its field to null, so the next CheckThreadStart builds a fresh one.
            if (seqNoOnlineThread == null)
            {
                seqNoOnlineThread = new SeqCheckThread(new System.Threading.ThreadStart(LoopCheckOnline));
                seqNoOnlineThread.StartLoop(ONLINE_CHECK_SLEEP);
            }
            else if (!seqNoOnlineThread.IsAlive())
            {
                seqNoOnlineThread = new SeqCheckThread(new System.Threading.ThreadStart(LoopCheckOnline));
                seqNoOnlineThread.StartLoop(ONLINE_CHECK_SLEEP);
            }
        }
        /// <summary>
        /// 离线消息线程收到离线消息时刷新一下时间
        /// </summary>
        /// <param name="isDelay"></param>
        public void UpdateTime(bool isDelay)
        {
            // The offline loop compares the clock against lastDelayMsgTimeSend and the online loop
            // against lastMsgTimeSend. Calling this with true delays the offline check; calling it
            // with false makes the online loop's next pass run a check.
            if (isDelay)
            {
                lastDelayMsgTimeSend = TimeUtils.CurrentIntTime();
            }
            else
            {
                lastMsgTimeSend = TimeUtils.CurrentIntTime();
            }
        }
        //开启一个任务，期间接受来的消息判断SeqNo大于0就把id存起来
        private void StartSingleTask()
        {
            isWaitGetLasRequestResponse = true;
            // Clearing here means contacts recorded during an earlier getLast wait are forgotten
            // when a new wait begins.
            waitGetLasRequestResponseReceivedMsg.Clear();
        }
        //关掉一个任务
        public void ReleaseSingleTask()
        {
            isWaitGetLasRequestResponse = false;
            waitGetLasRequestResponseReceivedMsg.Clear();
        }
        //包括离线线、在线，收到在消息时，如果在期间，就把userId记下来
        private void AddMessage(string userId, long seqNo)
        {
            // Records only while the getLast flag is raised and only for positive numbers.
            // CheckSeqNo already returns on 0 before calling this, so negative numbers are the
            // other case filtered out here.
            if (isWaitGetLasRequestResponse && seqNo > 0)
            {
                LogUtils.LogSerial("正在调用getLast接口，收到了 " + userId + "的消息，且seqNo大于0，记录一下");
                waitGetLasRequestResponseReceivedMsg.Add(userId, 1);
            }
        }
        //判断是否包含
        public bool GetWaitLastChatMessage(string userId)
        {
            // True only for contacts recorded since the last StartSingleTask or ReleaseSingleTask,
            // or since ExitSeqCheck cleared the set.
            return waitGetLasRequestResponseReceivedMsg != null && waitGetLasRequestResponseReceivedMsg.ContainsKey(userId);
        }
        /// <summary>
        /// getLast接口调用期间创建了任务，存起来，稍后调用
        /// </summary>
        /// <param name="jidandseq"></param>
        /// <param name="task"></param>
        public void AddGetLastCreateTask(String jidandseq, MsgRoamTask task)
        {
            // Keys are the user id with the sequence number appended, the same form CheckSeqNo
            // builds as userId + seqNo. For example, user "u1" with seqNo 42 gives "u142". When a
            // key already exists, its first task is kept and the new one is dropped.
            if (!getLastCallbackTask.ContainsKey(jidandseq))
            {
                getLastCallbackTask.Add(jidandseq, task);
            }
            LogUtils.LogSerial("getLast接口调用期间创建了任务，将任务存入到map中 " + jidandseq);
        }
        /// <summary>
        /// 离线阶段的循环检测,主要是检测loseSeqNos是否为空，如果不为空就进行补消息操作
        /// </summary>
        private void LoopCheckDelay()
        {
            // Runs every 3000 ms on the offline loop. Example: UpdateTime(true) last stored 100
            // and TimeUtils.CurrentIntTime now reads 113, so 113 - 100 = 13 > 12. Offline delivery
            // is then taken as finished, the lost lists are checked once and the loop is stopped.
            // At a reading of 110 the pass only logs and waits another interval. If
            // UpdateTime(true) was never called, the difference is measured from 0.
            if ((TimeUtils.CurrentIntTime() - lastDelayMsgTimeSend) > 12)
            {   //当前时间 - 收到离线消息时的时间 > 12 ，判断离线消息已收完，检查内存中的lostSeqNos，判断是否有离线消息丢失，同时结束该线程
                LogUtils.LogSerial("当前时间 - 收到离线消息时的时间 > 12 ，判断离线消息已收完，检查内存中的lostSeqNos，判断是否有离线消息丢失，同时结束该线程");
                CheckLoseSeqNos();
                if (seqNoDelayThread != null)
                {
                    seqNoDelayThread.StopLoop();
                    seqNoDelayThread = null;
                }
                return;
            }
            else
            {
                LogUtils.LogSerial("当前时间 - 收到离线消息时的时间<= 12 * 1000，判断离线消息还在收，继续执行while循环");
            }
        }
        /// <summary>
        ///在线阶段的循环检测，主要是检测loseSeqNos是否为空，如果不为空就进行补消息操作
        /// </summary>
        private void LoopCheckOnline()
        {
            int currentTime = TimeUtils.CurrentIntTime();
            // The stamp is reset to the current time on every pass, so a check runs only if
            // UpdateTime(false) stamped a live message less than 6 clock units before this pass.
            // Example: the previous pass stored 200, a message stamps 203, and a pass at 206 sees
            // 3 < 6 and checks. With no message, 206 - 200 = 6 is not below 6, so the pass only
            // resets.
            if ((currentTime - lastMsgTimeSend) < 6)
            {
                LogUtils.LogSerial("当前时间 - 收到在线消息时的时间 < 6 * 1000，此时该用户还在聊天，检查内存中的lostSeqNos，判断在此期间是否有在线消息丢失，同时将lastMsgTimeSend置为当前时间");
                CheckLoseSeqNos();
                lastMsgTimeSend = currentTime;
                return;
            }
            else
            {
                lastMsgTimeSend = currentTime;
                LogUtils.LogSerial("当前时间 - 收到离线消息时的时间<= 6 * 1000，我们判断用户一直都没有聊天消息产生，将lastMsgTimeSend置为当前时间即可，继续执行while循环");
            }
        }
        /// <summary>
        /// 检查内存中lostSeqNos是否为空，不为空就进行补消息操作
        /// </summary>
        public void CheckLoseSeqNos()
        {
            LogUtils.LogSerial("准备检查内存中lostSeqNos不为空的对象");
            //首先复制出来一个asList，避免一边遍历一边修改
            List<string> jidList = new List<string>(jxSeqNoModelMap.Keys.ToList());
            foreach (string jid in jidList)
            {
                JXSeqNoModel model = jxSeqNoModelMap[jid];
                if (!UIUtils.IsNull(model.LoseSeqNos))
                {
                    LogUtils.LogSerial(model.UserId + "的loseSeqNos为--->，" + model.LoseSeqNos + "，准备处理");
                    // isGetLostSeqNo marks a fetch already in flight for this contact. It is
                    // lowered only by RequestFillMessage's response or by ClearMsgAll, so the
                    // contact's list is not sent again until then.
                    if (model.isGetLostSeqNo)
                    {
                        LogUtils.LogSerial(model.UserId + "当前正在补消息，那先不补了");
                    }
                    else
                    {
                        LogUtils.LogSerial("没有补消息，那先将待补的消息放在updateSeqNos内，isLostSeqNo状态置为true，在更新内存，调用接口补消息");
                        // UpdatingNos keeps exactly the numbers sent in this request. The response
                        // then removes those numbers only, and numbers appended to LoseSeqNos
                        // while the request runs stay for a later check.
                        model.UpdatingNos = model.LoseSeqNos;
                        model.isGetLostSeqNo = true;
                        jxSeqNoModelMap[jid] = model;
                        RequestFillMessage(model.UserId, model.LoseSeqNos, model.isGroup);
                    }
                }
                else
                {
                    LogUtils.LogSerial(model.UserId + "的loseSeqNos为空，不处理");
                }
            }
        }
        /// <summary>
        /// 清空消息
        /// </summary>
        /// <param name="userId"></param>
        public void ClearMsgAll(string userId)
        {
            //清空现存内存中对象的lostSeqNos和isLostSeqNo
            if (jxSeqNoModelMap.ContainsKey(userId))
            {
                // Empties the lost list and the in-flight state, both in memory and in the friend
                // table. MaxSeqNo is left unchanged, so later gap detection still counts from the
                // last number seen.
                JXSeqNoModel model = jxSeqNoModelMap[userId];
                model.isGetLostSeqNo = false;
                model.UpdatingNos = "";
                model.LoseSeqNos = "";
                jxSeqNoModelMap[userId] = model;
            }
            //把表里的lost置空
            FriendDao.Instance.UpdateFriendLoseSeqNos(userId, "");
        }
        /// <summary>
        ///补充消息
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="loseSeqNos"></param>
        /// <param name="isGroup"></param>


        private void RequestFillMessage(string userId, string loseSeqNos, int isGroup)
        {
            // These four ids are returned on early and no request is made for them.
            if ("android".Equals(userId) || "ios".Equals(userId) || "mac".Equals(userId) || "web".Equals(userId))
            {
                return;
            }
            LogUtils.LogSerial("准备调接口，补充 " + userId + " 丢失的 " + loseSeqNos + " 消息");
            // isGroup equal to 1 selects the group endpoint keyed by roomJid; any other value uses
            // the single-chat endpoint keyed by toUserId. seqNos is the comma-separated list as
            // stored.
            string url = isGroup == 1 ? "tigase/pullGroupMessageBySeqNos" : "tigase/pullChatMessageBySeqNos";
            string id = isGroup == 1 ? "roomJid" : "toUserId";
            HttpUtils.Instance.Post().Url(Applicate.URLDATA.data.apiUrl + url).AddParams("access_token", Applicate.Access_Token).AddParams(id, userId).AddParams("seqNos", loseSeqNos).Build(false).ExecuteJson<FillChatMessage>((success, result) =>
            {
                // A success with a non-empty resultList takes this branch; a failure or an empty
                // list takes the else branch.
                if (success && !UIUtils.IsNull<SeqMessage>(result.resultList))
                {
                    LogUtils.LogSerial("服务端响应回来，返回了" + result.resultList.Count + "消息，清空掉内存中" + result.userId + " 与updateSeqNos对应的loseSeqNos，与updateSeqNos，状态置为false");
                    //清空内存中lostSeqNos
                    if (jxSeqNoModelMap.ContainsKey(result.userId))
                    {
                        JXSeqNoModel model = jxSeqNoModelMap[result.userId];
                        List<string> lostSeqNosList = model.LoseSeqNos.Split(',').ToList();
                        List<string> updateSeqNosList = model.UpdatingNos.Split(',').ToList();
                        // Example: LoseSeqNos "5,6,7,9" and UpdatingNos "5,6,7" leave ["9"], so
                        // only 9, which was added during the request, remains lost.
                        lostSeqNosList.RemoveAll(it => updateSeqNosList.Contains(it));
                        var builder = new StringBuilder();
                        for (int j = 0; j < lostSeqNosList.Count; j++)
                        {
                            builder.Append(lostSeqNosList[j]);
                            builder.Append(",");
                        }
                        // The trailing comma is cut, so "9," becomes "9". An empty list leaves the
                        // builder empty and stores an empty string.
                        if (builder.Length > 1)
                        {
                            builder.Remove(builder.Length - 1, 1);
                        }


                        model.LoseSeqNos = builder.ToString();
                        model.isGetLostSeqNo = false;
                        model.UpdatingNos = "";
                        jxSeqNoModelMap[result.userId] = model;
                        FriendDao.Instance.UpdateFriendLoseSeqNos(result.userId, model.LoseSeqNos);
                        LogUtils.LogSerial("清空完了，看下loseSeqNos-->" + model.LoseSeqNos);
                    }

                    // Each returned message is converted using the response's user id, and a null
                    // result of the conversion is skipped.
                    for (int i = 0; i < result.resultList.Count; i++)
                    {
                        MessageObject mo = result.resultList[i].ToMessageObject(result.userId);
                        // Handled as a live message is: decrypted, a recall or read receipt applied,
                        // a new message stored, counted unread and announced.
                        if (mo != null)
                        {
                            //在新消息处理的方法里面，JXMessageObject数据库保存成功，会刷新ui
                            ChatMessageManager.OnReceived(mo);
                        }
                    }
                }
                else
                {
                    // Nothing came back for these numbers: they leave the lost list (the numbers
                    // added meanwhile stay) and the in-flight state is cleared.
                    LogUtils.LogSerial("服务端响应回来，未返回消息，清空掉内存中" + userId + " 的updateSeqNos，状态置为false");
                    if (jxSeqNoModelMap.ContainsKey(userId))
                    {
                        JXSeqNoModel model = jxSeqNoModelMap[userId];
                        model.isGetLostSeqNo = false;
                        model.UpdatingNos = "";
                        // Example: LoseSeqNos "5,6,9" minus the requested "5,6" gives "9". Except
                        // also collapses duplicate entries among the numbers that remain, and a
                        // null list is treated as empty.
                        model.LoseSeqNos = string.Join(",", (model.LoseSeqNos ?? "").Split(',').Except(loseSeqNos.Split(',')));
                        jxSeqNoModelMap[userId] = model;
                        FriendDao.Instance.UpdateFriendLoseSeqNos(userId, model.LoseSeqNos);
                    }
                }
            });
        }
        /// <summary>
        ///生成漫游任务（丢失消息超过50条触发 or 本地数据库遗失）（seqNo != null，seqNo传入的时候一定不会为null）
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="seqNo"></param>

        public void CheckSeqNo(string userId, long seqNo)
        {
            // A seqNo of 0 is filtered out before any recording or comparison, so it never changes
            // the maximum or the lost list.
            if (seqNo == 0)
            {
                //没有seqNo，直接过滤
                return;
            }
            //尝试记录下本地id，收到消息后判断maxSeqNo为0是不存储消息，导致getLast失效，client-support说遇到这种情况需要前端检测
            //检测到后调取getLast接口生成一个漫游任务,记录下来
            //包含离线消息线和在线消息线
            AddMessage(userId, seqNo);
            LogUtils.LogSerial("准备比较序号 userId-->" + userId + "   " + seqNo);
            //每个人维持一个jxSeqNoModelMap
            JXSeqNoModel jxSeqNoModel;
            // A contact missing from the map is loaded from the friend table. An id not found in
            // the table returns here, so its numbers are neither compared nor stored.
            if (!jxSeqNoModelMap.ContainsKey(userId))
            {
                LogUtils.LogSerial("内存中没有JXSeqNoModel对象，多半为上线后第一次收到此用户的消息，创建一个对象，并取出朋友表中数据赋值");
                jxSeqNoModel = new JXSeqNoModel();
                Friend friend = FriendDao.Instance.GetByUserId(userId);
                if (friend != null)
                {
                    jxSeqNoModel.UserId = friend.UserId;
                    jxSeqNoModel.MaxSeqNo = friend.MaxSeqNo;
                    jxSeqNoModel.isGroup = friend.IsGroup;
                    jxSeqNoModel.LoseSeqNos = friend.LoseSeqNos;
                    jxSeqNoModelMap.Add(userId, jxSeqNoModel);
                }
                else
                {
                    LogUtils.LogSerial("Friend表没有这个Friend，那先不管了，多半为陌生人，后面逻辑会把陌生人存表");
                    return;
                }
            }
            else
            {
                jxSeqNoModel = jxSeqNoModelMap[userId];
            }
            string lostSeqNos = jxSeqNoModel.LoseSeqNos;
            LogUtils.LogSerial("JXSeqNoModel对象有了，开始判断内存中loseSeqNos是否包含seqNo，兼容消息先发后到的情况");
            // Removing an arriving number from the lost list handles late delivery: lost "4,5"
            // with seqNo 5 becomes "4" in memory and in the table. The local copy is updated as
            // well, because the gap branch below appends to it.
            if (!UIUtils.IsNull(lostSeqNos) && lostSeqNos.Split(',').Contains(seqNo.ToString()))
            {
                LogUtils.LogSerial("内存中loseSeqNos包含了seqNo，删掉ta");
                lostSeqNos = string.Join(",", lostSeqNos.Split(',').Where(it => it != seqNo.ToString()));
                UpdateLoseSeqNos(userId, lostSeqNos);
            }
            else
            {
                LogUtils.LogSerial("没有，往下走");
            }
            long maxSeqNo = jxSeqNoModel.MaxSeqNo;
            LogUtils.LogSerial("本地maxSeqNo为-->，" + maxSeqNo);
            LogUtils.LogSerial("当前的seqNo为-->，" + seqNo + "，开始比较序号");
            // A stored maximum of 0 means no number has been seen yet, so this one becomes the
            // maximum without any gap check.
            if (maxSeqNo == 0)
            {
                LogUtils.LogSerial("maxSeqNo == 0，更新内存与朋友表中的maxSeqNo在return");
                UpdateSeqNo(userId, seqNo);
                return;
            }
            // sub is the distance from the stored maximum: 1 is the next expected number, below 1
            // is a repeat or late message, and above 1 is a gap.
            long sub = seqNo - maxSeqNo;
            if (sub == 1)
            {
                LogUtils.LogSerial("序号正常，更新内存与朋友表中的maxSeqNo即可");
                UpdateSeqNo(userId, seqNo);
                // When the number arrives in order, a deferred getLast task stored under user id
                // plus this number is deleted from the task table. Its entry in
                // getLastCallbackTask stays in the map.
                if (getLastCallbackTask.ContainsKey(userId + seqNo))
                {
                    MsgRoamTask roamTask = getLastCallbackTask[userId + seqNo];
                    MsgRoamTaskDao.Instance.DeleteTask(roamTask.taskId, roamTask.userId);
                }
            }
            else if (sub < 1)
            {
                LogUtils.LogSerial("当前序号小于maxSeqNo，此消息有可能是先发后到了，先发后到可以不做任何处理，但是还有一种可能为正在收消息时自己本地发了消息更新了maxSeqNo，此时需要处理");
                // The maximum is overwritten even when the number is lower, so it follows the
                // latest arrival rather than the highest number seen.
                UpdateSeqNo(userId, seqNo);
            }
            else
            {
                LogUtils.LogSerial("当前序号大于maxSeqNo，先更新内存与本地，拼接丢失的序号");
                UpdateSeqNo(userId, seqNo);
                // For single chats only, any stored roam task that starts at the old maximum is
                // deleted before the new gap is handled.
                if (jxSeqNoModel.isGroup == 0)
                {
                    LogUtils.LogSerial("单聊：因为下面准备去补消息或者存任务了，所以需要先检查本地是否有startSeqNo== " + maxSeqNo + " 的任务，如果有这个任务就可以删掉了");
                    List<MsgRoamTask> tasker = MsgRoamTaskDao.Instance.QueryAllTask(userId);
                    if (!UIUtils.IsNull<MsgRoamTask>(tasker))
                    {
                        foreach (MsgRoamTask task in tasker)
                        {
                            if (task.startSeqNo == maxSeqNo)
                            {
                                LogUtils.LogSerial("一致，删掉任务id为-->" + task.taskId + " 的任务");
                                MsgRoamTaskDao.Instance.DeleteTask(task.taskId, userId);
                            }
                        }
                    }
                }
                // A gap of 50 or more is stored as one roam task from the old maximum to the new
                // number instead of being listed number by number. For example, maximum 10 and
                // seqNo 70 give a task from 10 to 70 and add no lost entries. The task id is the
                // current time in milliseconds.
                if (sub >= 50)
                {
                    LogUtils.LogSerial("此次检测丢失的消息条数大于50条，将消息生成一个任务，存入任务表，就不去更新loseSeqNos了");
                    MsgRoamTask task = new MsgRoamTask();
                    task.taskId = TimeUtils.CurrentTimeMillis();
                    //在会话界面这里不用转化，后面都是纯粹的使用
                    task.userId = userId;
                    task.startSeqNo = maxSeqNo;
                    task.endSeqNo = seqNo;
                    FriendDao.Instance.UpdateDisableRoam(userId, 0);
                    MsgRoamTaskDao.Instance.CreateTask(userId, task);
                    LogUtils.LogSerial("任务已存入任务表-->" + task.startSeqNo + " - " + task.endSeqNo);
                }
                else
                {
                    var builder = new StringBuilder();
                    // The loop writes maxSeqNo + 1 up to seqNo - 1. Example: maximum 10 and seqNo
                    // 14 give sub 4 and build "11,12,13,", and the comma is then trimmed.
                    for (long i = 1; i < sub; i++)
                    {
                        builder.Append(maxSeqNo + i);
                        builder.Append(",");
                    }
                    if (builder.Length > 1)
                    {
                        builder.Remove(builder.Length - 1, 1);
                    }
                    LogUtils.LogSerial("丢失的序号已拼接完成，cLoseSeqNos-->" + builder + "，准备存到内存与表内");
                    // New gaps are appended after the existing ones, so "4" plus "11,12,13" gives
                    // "4,11,12,13".
                    if (UIUtils.IsNull(lostSeqNos))
                    {
                        lostSeqNos = builder.ToString();
                    }
                    else
                    {
                        lostSeqNos = string.Format("{0},{1}", lostSeqNos, builder.ToString());
                    }
                    LogUtils.LogSerial("内存中此用户总丢失的消息序号loseSeqNos为-->" + lostSeqNos + "，准备存到内存与表内");
                    UpdateLoseSeqNos(userId, lostSeqNos);
                    LogUtils.LogSerial("判断loseSeqNos内数据是否已经超过二十条了");
                    // A fetch starts here only when the combined list has more than 10 entries.
                    // Shorter lists wait for a CheckLoseSeqNos pass from one of the loops.
                    if (lostSeqNos.Split(',').Length > 10)
                    {
                        LogUtils.LogSerial("超过了，准备补消息了，先判断当前是否正在补消息");
                        if (jxSeqNoModel.isGetLostSeqNo)
                        {
                            LogUtils.LogSerial("正在补消息，那先不补了，等待下次检测触发");
                        }
                        else
                        {
                            LogUtils.LogSerial("没有补消息，那先将待补的消息放在updateSeqNos内，isLostSeqNo状态置为true，在更新内存，调用接口补消息");
                            // The model is marked through the map in the same way as in
                            // CheckLoseSeqNos, so the response can subtract exactly these numbers.
                            jxSeqNoModelMap[userId].UpdatingNos = lostSeqNos;
                            jxSeqNoModelMap[userId].isGetLostSeqNo = true;
                            RequestFillMessage(userId, lostSeqNos, jxSeqNoModel.isGroup);
                        }
                    }
                    else
                    {
                        LogUtils.LogSerial("没有超过，不管了，此次检查结束");
                    }
                }
            }
        }

        /// <summary>
        /// The friend table is written even when the contact has no model in memory.
        /// </summary>
        private void UpdateLoseSeqNos(string userId, string loseSeqNos)
        {
            if (jxSeqNoModelMap.ContainsKey(userId))
            {
                jxSeqNoModelMap[userId].LoseSeqNos = loseSeqNos;
            }
            FriendDao.Instance.UpdateFriendLoseSeqNos(userId, loseSeqNos);
        }

        /// <summary>
        /// Public, so other callers can move the maximum as well. Like UpdateLoseSeqNos, it writes
        /// the table whether or not the map holds the contact.
        /// </summary>
        public void UpdateSeqNo(string userId, long seqNo)
        {
            if (jxSeqNoModelMap.ContainsKey(userId))
            {
                jxSeqNoModelMap[userId].MaxSeqNo = seqNo;
            }
            FriendDao.Instance.UpdateFriendMaxSeqNo(userId, seqNo);
        }
        /// <summary>
        /// 退出收消息
        /// </summary>
        public void ExitSeqCheck()
        {
            //优先结束掉循环检测离线消息线程和检测在线消息线程
            //检测离线消息线程退出
            if (seqNoDelayThread != null)
            {
                seqNoDelayThread.StopLoop();
                seqNoDelayThread = null;
            }
            //检测在线消息线程退出
            if (seqNoOnlineThread != null)
            {
                seqNoOnlineThread.StopLoop();
                seqNoOnlineThread = null;
            }
            // Both loops are stopped first so no check runs while these collections are cleared;
            // they stay, for the next sign-in.
            if (getLastCallbackTask != null)
            {
                getLastCallbackTask.Clear();
            }
            if (waitGetLasRequestResponseReceivedMsg != null)
            {
                waitGetLasRequestResponseReceivedMsg.Clear();
            }
            if (jxSeqNoModelMap != null)
            {
                jxSeqNoModelMap.Clear();
            }
        }
    }
}
