/*
 * Keeps alarm events waiting to be sent in a list in memory, backed by DatabaseBufferSurgard. On
 * start it deletes rows that were sent and loads the unsent ones. Add writes each event and reads
 * it back to get its id, GetToSend hands out the first event that is still eligible, and Successed
 * marks one as sent. A 15-minute timer removes sent, expired and over-tried events. Every change
 * to the list locks the list object itself.
 */
using EVBEBEX.Buffers.Database;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;

namespace EVBEBEX.Buffers.Surgard
{
    public class BufferManager
    {
        private DatabaseBufferSurgard Database;

        private string Path { get; set; } = string.Empty;
        private string FileName { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to one day; events older than this are deleted.
        /// </summary>
        public TimeSpan LifeTime { get; set; } = new TimeSpan(1, 00, 00, 00);
        /// <summary>
        /// GetToSend hands an event out at most this many times.
        /// </summary>
        public int AttemptsToSend { get; set; } = 20;

        private System.Timers.Timer WatchTimerClear = new System.Timers.Timer();
        private List<BufferData> Queue { get; set; } = new List<BufferData>();
        public BufferManager(string path, string file)
        {
            Path = path; FileName = file;
            InitializeComponent();
        }
        /// <summary>
        /// Parallel.Invoke blocks until its single action ends, so the list is filled before the
        /// timer is enabled and before the constructor returns.
        /// </summary>
        private void InitializeComponent()
        {
            Database = new DatabaseBufferSurgard(Path, FileName);
            //计时器创建
            WatchTimerClear.Interval = new TimeSpan(0, 15, 0).TotalMilliseconds;
            WatchTimerClear.Elapsed += WatchTimerClear_Elapsed;//到达时间的时候执行事件；
            //定时清理数据库内发送成功的数据，加载全部没有发送的数据
            Database.DeleteWithStatus(true);
            Parallel.Invoke(
            () =>
            {
                Queue = Database.GetTableWithStatus(false);
            });
            //启用计时器
            WatchTimerClear.Enabled = true;
        }
        /// <summary>
        /// 缓存更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WatchTimerClear_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Any exception ends this pass quietly, and the next pass tries again in 15 minutes.
            try
            {
                //清空数据库缓存；清空全部发送成功
                Database.DeleteWithStatus(true);
                //清理已发送成功；清理超期；
                lock (Queue)
                {
                    Queue.RemoveAll(o => o.IsSendSuccess == true);
                }
                // Works on a copy, so the lock is not held while the events are checked.
                BufferData[] list;
                lock (Queue)
                    list = Queue.ToArray();
                foreach (var evnt in list)
                {
                    //滞留时间越限
                    if (DateTimeExtensions.DifferenceSeconds(evnt.TimeAdd) >= LifeTime.TotalSeconds)
                    {
                        // With the default lifetime this fires once DifferenceSeconds reaches
                        // 86400. Delete removes the event from both the database and the list.
                        Delete(evnt.Index);
                    }
                    //滞留次数越限
                    if (evnt.AttemptToSend > AttemptsToSend)
                    {
                        // This removes the event only from the list; its row stays unsent in the
                        // database and is loaded again on the next start.
                        lock (Queue)
                        {
                            Queue.RemoveAll(o => o.Index == evnt.Index);
                        }
                    }
                }
            }
            catch { }

        }
        //添加时缓存一次数据
        public void Add(BufferData value)
        {
            //插入数据库
            var index = Database.Insert(value);
            // Only a positive result is taken as a new row id; the event is read back so that the
            // list holds the stored id.
            if (index > 0)
            {
                var fetch = Database.GetSingle(index);
                if (fetch != null)
                {
                    lock (Queue)
                    {
                        Queue.Add(fetch);
                    }
                }
            }
        }
        /// <summary>
        /// Both removals run on a worker task, so callers do not wait for the database.
        /// </summary>
        private void Delete(int index)
        {
            Task.Factory.StartNew(() =>
            {
                //数据库异步删除；释放；IO阻塞
                Database.Delete(index);
                //列表异步删除；释放锁；减少消息进入阻塞时间
                lock (Queue)
                {
                    Queue.RemoveAll(o => o.Index == index);
                }
            });
        }
        //获取可以发送的数据
        public BufferData GetToSend()
        {
            // Events are checked in the list's order, so earlier events are handed out first.
            BufferData[] list;
            lock (Queue)
                list = Queue.ToArray();
            foreach (var evnt in list)
            {
                //未发送成功；或者未超过滞留时间
                if (evnt.IsSendSuccess == false &&
                    DateTimeExtensions.DifferenceSeconds(evnt.TimeAdd) < LifeTime.TotalSeconds)
                {
                    //次数越限、继续搜索
                    if (evnt.AttemptToSend >= AttemptsToSend)
                        continue;
                    //返回可用的数据
                    lock (Queue)
                    {
                        // The count lives only in memory, so it starts from zero again after each
                        // restart.
                        evnt.AttemptToSend += 1;
                    }
                    return evnt;
                }
                else
                {
                    // Reached for events that are already sent or past LifeTime; they are removed
                    // in the background while the search goes on.
                    Delete(evnt.Index);
                }
            }
            return null;
        }
        //获取队列内指定的数据
        public BufferData Get(int index)
        {
            // List.Find returns null when no event matches.
            lock (Queue)
                try { return Queue.Find(o => o.Index == index); }
                catch { return null; }
        }
        //获取队列内指定的数据
        public BufferData Get_EventIndex(int index)
        {
            lock (Queue)
                try { return Queue.Find(o => o.EventIndex == index); }
                catch { return null; }
        }
        //获取队列内指定的数据
        public BufferData Get_EventIndex(int thread_id, int event_ind)
        {
            lock (Queue)
                try { return Queue.Find(o => o.ThreadIndex == thread_id && o.EventIndex == event_ind); }
                catch { return null; }
        }
        //获取某线程的所有数据
        public List<BufferData> Get_ThreadIndex(int index)
        {
            List<BufferData> list = new List<BufferData>();
            // Returns a new list; the events in it are the same objects held in the buffer.
            var li = Queue.ToArray();
            foreach (var item in li)
            {
                if (item.ThreadIndex == index)
                    list.Add(item);
            }
            return list;
        }
        /// <summary>
        /// The database update runs while the lock is held, and the event is then taken out of the
        /// list, so GetToSend no longer sees it.
        /// </summary>
        public void Successed(int index)
        {
            lock (Queue)
            {
                var item = Queue.Find(o => o.Index == index);
                if (item != null)
                {
                    item.IsSendSuccess = true;
                    Database.UpdateStatus(index, true);
                    Queue.Remove(item);
                }
            }

        }
    }

    /// <summary>
    /// One buffered event. Index stays -1 until it is read back from the database.
    /// </summary>
    public class BufferData
    {
        public bool IsSendSuccess { get; internal set; }
        public int AttemptToSend { get; internal set; }

        public int Index { get; internal set; } = -1;
        public int ThreadIndex { get; set; } = -1;
        public int EventIndex { get; set; } = -1;
        public string Line { get; set; } = string.Empty;
        public string Receiver { get; set; } = string.Empty;
        public string Number { get; set; } = string.Empty;
        public string Code { get; set; } = string.Empty;
        public string Section { get; set; } = "0";
        public string Zone { get; set; } = "0";
        /// <summary>
        /// Set when the object is created and stored by Insert, so an event's age is counted from
        /// that time.
        /// </summary>
        public DateTime TimeAdd { get; internal set; } = DateTime.Now;

        public BufferData() { }
        public BufferData(int thread_ind, int event_ind, string number, string code, string section, string zone)
        {
            ThreadIndex = thread_ind;
            EventIndex = event_ind;
            Number = number;
            Code = code;
            Section = section;
            Zone = zone;
        }
        public BufferData(int thread_ind, int event_ind, string line, string receiver, string number, string code, string section, string zone)
        {
            ThreadIndex = thread_ind;
            EventIndex = event_ind;
            Line = line;
            Receiver = receiver;
            Number = number;
            Code = code;
            Section = section;
            Zone = zone;
        }
    }
}
