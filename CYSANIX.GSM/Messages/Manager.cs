/*
 * Holds the queue of outgoing SMS packets and turns modem message listings into incoming-message
 * events. Packets enter through AddInQueue, and the sender reads the head with GetFirstSms. The
 * head is then removed with DeleteFirstSms after a successful send, or with RemoveAllSms after
 * repeated failures, and both reset ErrorCount. A message with an id is reported through
 * SendStatus only when its last packet leaves the queue. Receive splits a listing through Parser
 * and raises ReceiveMessage for each item that parses. Every event is raised on a thread-pool
 * task, so handlers never run on the caller's thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CYSANIX.GSM.Data;

namespace CYSANIX.GSM.Messages
{
    class Manager
    {
        /// <summary>
        /// Raised with Send when the last queued packet of a message id is removed, and with Error
        /// when RemoveAllSms drops a message.
        /// </summary>
        public event MessageSendStatusHandler SendStatus;
        /// <summary>
        /// Raised once for each listing item that MessageIn.build can parse.
        /// </summary>
        public event MessageReceiveHandler ReceiveMessage;

        /// <summary>
        /// True если происходит передача данных
        /// </summary>
        public bool Sending { get; set; }
        /// <summary>
        /// Кол-во сообщений, в очереди отправления
        /// </summary>
        public int MessageCount { get => ListMessage.Count; }
        /// <summary>
        /// Очередь сообщений для отправки 
        /// </summary>
        public List<ItemSmsOut> ListMessage { get; private set; } = new List<ItemSmsOut>();

        /// <summary>
        /// Consecutive send failures counted by the terminal. Both removal methods reset it in
        /// their finally blocks, even when the queue is empty.
        /// </summary>
        public int ErrorCount { get; set; } = 0;
        /// <summary>
        /// Конструктор
        /// </summary>
        public Manager()
        {

        }

        /// <summary>
        /// Очищает віесь список
        /// </summary>
        public void ClearList()
        {
            // The list itself is the lock object for every guarded change to it.
            lock (ListMessage)
            {
                ListMessage.Clear();
            }
        }
        /// <summary>
        /// Добавляет сообщение в очередь
        /// </summary>
        /// <param name="sms">Элемент очереди</param>
        public void AddInQueue(ItemSmsOut sms)
        {
            lock (ListMessage)
            {
                ListMessage.Add(sms);
            }
        }
        /// <summary>
        /// Добавляет сообщение в очередь
        /// </summary>
        /// <param name="sms_list">Список очереди</param>
        public void AddInQueue(List<ItemSmsOut> sms_list)
        {
            lock (ListMessage)
            {
                ListMessage.AddRange(sms_list.ToArray());
            }
        }
        /// <summary>
        /// Получить следующую коменду из очереди
        /// </summary>
        public ItemSmsOut GetFirstSms()
        {
            lock (ListMessage)
            {
                // Returns the head without removing it, so the same packet keeps coming back until
                // DeleteFirstSms or RemoveAllSms runs.
                if (ListMessage.Count() > 0)
                {
                    return ListMessage[0];
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Удаляет первую коменду из очереди
        /// </summary>
        public void DeleteFirstSms()
        {
            try
            {
                if (ListMessage.Count > 0)
                {
                    ItemSmsOut tmp = ListMessage[0];
                    lock (ListMessage)
                    {
                        ListMessage.RemoveAt(0);
                    }
                    // A MessageID of -1 means no status is wanted, so no event is raised.
                    if (tmp.MessageID != -1)
                    {
                        // A long message is queued as several packets sharing one MessageID, and
                        // Send is reported only when none remain. Example: three packets with id 5
                        // are queued; the first two removals still find an id 5, and the third
                        // raises Send.
                        if (ListMessage.Find(o => o.MessageID == tmp.MessageID) == null)
                        {
                            Task.Factory.StartNew(() =>
                            {
                                if (SendStatus != null)
                                {
                                    SendStatus(this, new SendStatusArg(MessageSendStatus.Send, tmp.MessageID));
                                }
                            });
                        }
                    }
                }
            }
            finally
            {
                ErrorCount = 0;
            }
        }

        /// <summary>
        /// Удаляет все сообщения с line_id первой комменды из очереди
        /// </summary>
        public void RemoveAllSms()
        {
            try
            {
                if (ListMessage.Count > 0)
                {
                    ItemSmsOut tmp = ListMessage[0];
                    if (tmp.MessageID != -1)
                    {
                        lock (ListMessage)
                        {
                            // Drops every packet of the head's message, including later packets
                            // that were never attempted, then reports Error once.
                            ListMessage.RemoveAll(o => o.MessageID == tmp.MessageID);
                        }
                        Task.Factory.StartNew(() =>
                        {
                            if (SendStatus != null)
                            {
                                SendStatus(this, new SendStatusArg(MessageSendStatus.Error, tmp.MessageID));
                            }
                        });
                    }
                    else
                    {
                        // A packet without an id is dropped on its own and raises no event.
                        lock (ListMessage)
                        {
                            ListMessage.RemoveAt(0);
                        }
                    }
                }
            }
            finally
            {
                ErrorCount = 0;
            }
        }

        /// <summary>
        /// Получение сообщений
        /// </summary>
        public void Receive(byte[] value)
        {
            var message_list = Parser.GetMessagePacket(value);
            foreach (var message_item in message_list)
            {
                // Strips the trailing OK block from each item before it is parsed.
                string message_text = message_item.Replace("\r\n" + "OK" + "\r\n", string.Empty).Trim();
                // build returns null when the header can't be parsed, and such items are skipped
                // without any event.
                MessageIn tmp = MessageIn.build(message_text);
                if (tmp != null)
                {
                    Task.Factory.StartNew(() =>
                    {
                        if (ReceiveMessage != null)
                        {
                            ReceiveMessage(this, tmp);
                        }
                    });
                }
                // Blocks for 500 ms after every item, parsed or not, so a listing of 4 items holds
                // the calling thread for about 2 s.
                System.Threading.Thread.Sleep(500);
            }
        }
    }
}
