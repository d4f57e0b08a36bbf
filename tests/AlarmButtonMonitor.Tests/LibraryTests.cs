/*
 * Unit tests for the bundled libraries, run without hardware or a network peer. They cover AES and
 * XOR round trips, the expiring SimpleMemCache caches, the JSON packets of the alarm-button
 * monitor API and the GSM Terminal. Modem replies reach the Terminal as raw ASCII bytes through
 * Receive, with no serial port involved. Before feeding a reply, the Terminal tests queue commands
 * through DataManager and mark the head command as sent, so each reply is taken as the answer to
 * that command. Events raised from parsed replies are caught in handlers and awaited for up to ten
 * seconds.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using CYSANIX.Encryption;
using CYSANIX.GSM;
using CYSANIX.GSM.Calls;
using CYSANIX.GSM.Messages;
using EVBEBEX.AlarmButtonMonitorApi;
using SimpleMemCache;
using Xunit;

namespace AlarmButtonMonitor.Tests
{
    public class EncryptionTests
    {
        [Fact]
        public void AesRoundTripsBytesHexAndBase64()
        {
            // The key and the IV are generated before any call, since encryption needs both.
            var aes = new AES();
            aes.GenerateKey();
            aes.GenerateIV();
            var text = Encoding.UTF8.GetBytes("Тревога 5011");

            Assert.Equal(text, aes.Decrypt(aes.Encrypt(text)));
            Assert.Equal(text, aes.DecryptFromHex(aes.EncryptToHex(text)));
            Assert.Equal(text, aes.DecryptFromBase64(aes.EncryptToBase64(text)));

            // The second instance copies the IV and gets a fresh key, so the key is the only
            // difference. Decrypting with it either throws or yields other bytes. Both count as a
            // mismatch, because the null from the catch never equals the text.
            var other = new AES { IV = aes.IV };
            other.GenerateKey();
            byte[] wrong;
            try { wrong = other.DecryptFromHex(aes.EncryptToHex(text)); }
            catch (System.Security.Cryptography.CryptographicException) { wrong = null; }
            Assert.NotEqual(text, wrong);
        }

        [Fact]
        public void XorRoundTripsHexAndBase64()
        {
            // Only a key is generated here; the XOR cipher takes no IV.
            var xor = new XOR();
            xor.GenerateKey();
            var text = Encoding.UTF8.GetBytes("button 0001");

            // Each call gets a copy made by ToArray, so text keeps the original bytes for the
            // comparison even if the cipher works on the array it is given.
            Assert.Equal(text, xor.DecryptFromHex(xor.EncryptToHex(text.ToArray())));
            Assert.Equal(text, xor.DecryptFromBase64(xor.EncryptToBase64(text.ToArray())));
            // Plain Encrypt must change the bytes, or the round trips above would pass with no
            // cipher at all.
            Assert.NotEqual(text, xor.Encrypt(text.ToArray()));
        }
    }

    public class CacheTests
    {
        [Fact]
        public void EntriesExpireAfterLifeTime()
        {
            // All three caches share a 300 ms life time. The 600 ms sleep below is twice that,
            // which leaves room for expiry before the second round of checks.
            var keys = new KeySet<string>(TimeSpan.FromMilliseconds(300));
            var cache = new KeyCache<string, int>(TimeSpan.FromMilliseconds(300));
            var indexed = new IndexedCache<string>(TimeSpan.FromMilliseconds(300));
            keys.AddOrUpdate("385911234567");
            cache.AddOrUpdate("a", 1);
            // IndexedCache stores value "seven" under key 7, and GetKey looks the key up from the
            // value.
            indexed.AddOrUpdate(7, "seven");

            Assert.True(keys.Contains("385911234567"));
            // This number was never added, so a false here shows Contains matches the whole key.
            Assert.False(keys.Contains("385910000000"));
            Assert.True(cache.TryGet("a", out var one) && one == 1);
            Assert.Equal(7, indexed.GetKey("seven"));

            Thread.Sleep(600);
            Assert.False(keys.Contains("385911234567"));
            Assert.False(cache.TryGet("a", out _));
            // IsEmpty after the wait shows the expired entry is gone from the index, not only
            // unreadable.
            Assert.True(indexed.IsEmpty());
        }

        [Fact]
        public void FunctionalCacheSearchesByPredicate()
        {
            var cache = new FunctionalCache<string>(TimeSpan.FromMinutes(1));
            cache.AddOrUpdate("alarm 1");
            cache.AddOrUpdate("report 2");
            cache.AddOrUpdate("alarm 3");

            // TakeAll returns every match in the order added, and it leaves them in the cache,
            // since Remove finds them below.
            Assert.True(cache.TakeAll(o => o.StartsWith("alarm"), out var alarms));
            Assert.Equal(new[] { "alarm 1", "alarm 3" }, alarms);
            Assert.True(cache.TakeFirst(o => o.EndsWith("2"), out var report) && report == "report 2");
            // The collection is read before the removal and still counts three afterwards, so
            // GetCollection hands back a snapshot rather than a live view.
            var all = cache.GetCollection();
            Assert.True(cache.Remove(o => o.StartsWith("alarm")));
            Assert.Equal(3, all.Count());
            // After both "alarm" entries are removed, only "report 2" is left.
            Assert.Single(cache.GetCollection());
        }
    }

    public class ApiPacketTests
    {
        [Fact]
        public void BuilderPacketsRoundTripThroughJson()
        {
            // One packet of each Builder kind; the alarm passes an empty string among its fields.
            var packets = new[]
            {
                Builder.Auth("KEY-1"),
                Builder.Ping(),
                Builder.Alarm(true, "b1", "0001", "003", "Shop", "Zagreb", "Ilica 1", "385911234567", "", "45.8;15.9"),
                Builder.Report(false, "0002", "001", "Bank", "Split", "Riva 2", "385921234567"),
                Builder.Error("bad key"),
            };
            foreach (var packet in packets)
            {
                // Comparing the JSON text of both sides checks every field without a per-type
                // Equals.
                var back = Parser.FromJson(Parser.ToJson(packet));
                Assert.Equal(packet.type, back.type);
                Assert.Equal(Parser.ToJson(packet), Parser.ToJson(back));
            }
            // After parsing, data is an untyped JSON token, converted here to the Alarm type to
            // read the location field.
            var alarm = Parser.FromJson(Parser.ToJson(packets[2])).data.ToObject<EVBEBEX.AlarmButtonMonitorApi.Packets.Alarm>();
            Assert.Equal("45.8;15.9", alarm.location);
            // Malformed JSON gives null rather than an exception.
            Assert.Null(Parser.FromJson("{not json"));
        }
    }

    public class GsmTerminalTests
    {
        static byte[] Bytes(string s) => Encoding.ASCII.GetBytes(s);

        [Fact]
        public void InitRepliesFillModemInfo()
        {
            // The port name and baud rate are stored but never used, because replies come in
            // through Receive.
            var terminal = new Terminal("COM9", 9600);
            // Replies are keyed by the exact command text; any command not listed gets a plain OK.
            var replies = new System.Collections.Generic.Dictionary<string, string>
            {
                ["AT+CGMI"] = "\r\nSIMCOM_Ltd\r\n\r\nOK\r\n",
                ["AT+CGSN"] = "\r\n867000011112222\r\n\r\nOK\r\n",
                ["AT+CGMM"] = "\r\nSIMCOM_SIM800L\r\n\r\nOK\r\n",
                ["AT+CGMR"] = "\r\nRevision:1308B04\r\n\r\nOK\r\n",
                ["AT+CSQ"] = "\r\n+CSQ: 21,0\r\n\r\nOK\r\n",
                ["AT+CREG?"] = "\r\n+CREG: 0,1\r\n\r\nOK\r\n",
                ["AT+COPS?"] = "\r\n+COPS: 0,0,\"HT HR\"\r\n\r\nOK\r\n",
            };
            // SetCommandInit queues the start-up sequence and GetCommand returns the head of the
            // queue. Setting GetToSend marks that command as sent, so Receive takes the next bytes
            // as its answer and the queue moves on. The loop ends when GetCommand returns null, by
            // which point every init command has had a reply.
            terminal.DataManager.SetCommandInit();
            var command = terminal.DataManager.GetCommand();
            while (command != null)
            {
                command.GetToSend = true;
                terminal.Receive(Bytes(replies.TryGetValue(command.Send, out var reply) ? reply : "\r\nOK\r\n"));
                command = terminal.DataManager.GetCommand();
            }

            var info = terminal.Information;
            Assert.Equal("SIMCOM_Ltd", info.Name.Trim());
            Assert.Equal("867000011112222", info.IMEI.Trim());
            // The first field of "+CSQ: 21,0" becomes Signal 21, and the second field of "+CREG:
            // 0,1" is read as Home registration.
            Assert.Equal(21, info.Signal);
            Assert.Equal(RegistrationType.Home, info.RegistrationStatus);
            // The operator name comes out of "+COPS: 0,0,\"HT HR\"" without its quotes.
            Assert.Equal("HT HR", info.OperatorName);
            Assert.True(info.IsInit);
        }

        [Fact]
        public void RingWithClipRaisesIncomingCall()
        {
            var terminal = new Terminal("COM9", 9600);
            var called = new ManualResetEventSlim();
            CallIn call = null;
            terminal.IncomingCall += (s, e) => { call = e; called.Set(); };

            // RING and the +CLIP line arrive in one chunk. The number loses its leading '+', and
            // type 145 is reported as International.
            terminal.Receive(Bytes("\r\nRING\r\n\r\n+CLIP: \"+385911234567\",145,\"\",0,\"\",0\r\n"));

            Assert.True(called.Wait(10000));
            Assert.Equal("385911234567", call.Phone);
            Assert.Equal(CallInPhoneType.International, call.PhoneType);
        }

        [Fact]
        public void SmsListRaisesMessageReceive()
        {
            var terminal = new Terminal("COM9", 9600);
            var received = new ManualResetEventSlim();
            MessageIn sms = null;
            terminal.MessageReceive += (s, e) => { sms = e; received.Set(); };

            // The SMS check begins with a storage query. Once the +CPMS answer is consumed, the
            // next command waiting is AT+CMGF=1.
            terminal.DataManager.SetCommandCheckSms();
            terminal.DataManager.GetCommand().GetToSend = true;
            terminal.Receive(Bytes("\r\n+CPMS: \"SM\",1,30,\"SM\",1,30,\"SM\",1,30\r\n\r\nOK\r\n"));
            Assert.Equal("AT+CMGF=1", terminal.DataManager.GetCommand().Send);

            // The +CMGL body is hex text of two-byte characters: 0041 004C 0041 gives "ALA".
            terminal.Receive(Bytes("\r\n+CMGL: 1,\"REC UNREAD\",\"+385911234567\",,\"24/01/01,10:00:00+04\"\r\n0041004C0041\r\n\r\nOK\r\n"));

            Assert.True(received.Wait(10000));
            Assert.Equal("385911234567", sms.Phone);
            Assert.Equal("ALA", sms.Message);
        }

        [Fact]
        public void SendMessageBuildsPduAndOkAnswerIsSeen()
        {
            var terminal = new Terminal("COM9", 9600);
            // SendMessage only queues the message in MessageManager; nothing is written anywhere.
            terminal.SendMessage("385911234567", "Test");

            var packet = terminal.MessageManager.GetFirstSms().GetPacket();
            Assert.StartsWith("01", packet);
            // Substring(4) skips the first two octets. What remains is the length 0C (12 digits),
            // the type byte 91, and 385911234567 with each digit pair swapped (83 95 11 32 54 76).
            // Then come 00, data coding 08 for UCS-2, user-data length 08, and "Test" as 00 54 00
            // 65 00 73 00 74.
            Assert.Equal("0C91839511325476000808" + "0054006500730074", packet.Substring(4));
            Assert.Equal(1, terminal.GetSmsQueueCount());
            // The static parser classifies a bare OK reply on its own, with no terminal involved.
            Assert.Equal(MessageRequestType.Ok, CYSANIX.GSM.Data.Parser.GetMessageRequestType(Bytes("\r\nOK\r\n")));
        }

        [Fact]
        public void LongMessagePartsShareOneConcatenationReference()
        {
            var terminal = new Terminal("COM9", 9600);
            // A 150-character text is split into three queued parts.
            terminal.SendMessage("385911234567", new string('A', 150));

            var parts = terminal.MessageManager.ListMessage.Select(p => p.GetPacket()).ToArray();
            // The concatenation header is "050003" followed by a one-byte reference, the part
            // count and the part number, each as two hex digits. The reference is read from the
            // first part, and every part must carry it with count 03 and its own number 01, 02 or
            // 03.
            string reference = parts[0].Substring(parts[0].IndexOf("050003") + 6, 2);
            Assert.Equal(3, parts.Length);
            for (int i = 0; i < parts.Length; i++)
                Assert.Contains("050003" + reference + "03" + (i + 1).ToString("X2"), parts[i]);
        }
    }
}
