using CYSANIX.Sockets;
using CYSANIX.Sockets.Arguments;
using CYSANIX.Sockets.Value;
using EVBEBEX.Protocols.Arguments;
using EVBEBEX.Protocols.Interfaces;
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace EVBEBEX.Protocols.CerberIP
{
    /// <summary>
    ///     Cerber IP Server Class
    /// </summary>
    public class TcpServer : Protocols.BaseClasses.MainTcpServer, ICommandArm, ICommandOut
    {
        public TcpServer() { }

        public TcpServer(int port) : base(port) { }

        /// <summary>
        ///     Commands Arm Support
        /// </summary>
        public override bool CommandsArm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (true); }
        }

        /// <summary>
        ///     Commands Out Support
        /// </summary>
        public override bool CommandsOuts
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (true); }
        }

        /// <summary>
        ///     Number is Hex
        /// </summary>
        public override bool NumberIsHEX
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        ///     Type of Protocol
        /// </summary>
        public override ProtocolType DataType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (ProtocolType.CerberIP); }
        }

        /// <summary>
        ///     Receive Data
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void SocketServer_ReceiveMessage(object sender, ReceiveServerArgs e)
        {
            base.SocketServer_ReceiveMessage(sender, e);

            try
            {
                string[] l = PacketParser.SplitRecords(e.MessageString);

                for (int i = 0; i < l.Length; i++)
                {
                    string s = l[i];

                    switch (PacketParser.ClassifyMessage(s))
                    {
                        case MessageKind.Heartbeat:
                            SessionsManager.RefreshBySocket(e.ClientID);
                            break;

                        case MessageKind.Main:
                            {
                                ItemMainPacket p = PacketParser.ParseMainPacket(s, NumberIsHEX);

                                if (p == null)
                                    break;

                                string h = s.Substring(5, 8);
                                string k = s.Substring(22, 2);

                                SocketValue v = SocketServer.ConnectionList.Find(c => c.SocketID.Equals(e.ClientID));

                                if (v != null)
                                {
                                    if (SessionsManager.AddSession(p.Number, e.ClientID, v.RemoteIP, 0) == false)
                                        SessionsManager.RefreshBySocket(e.ClientID);
                                }

                                SendOut(e.ClientID, StringExtensions.ConcatStrings(h, k));

                                ReceivePacket++;

                                if (GetPacketQueue().Upsert(p, FilterTimeout, FilterOnlyMain) == true)
                                    CallReceiveDataDouble(p);
                                else
                                    CallReceiveData(p);

                                break;
                            }

                        case MessageKind.Answer:
                            {
                                ItemAnswerPacket a = PacketParser.TryConvertToAnswer(s, NumberIsHEX);

                                if (a == null)
                                    break;

                                SocketValue v = SocketServer.ConnectionList.Find(c => c.SocketID.Equals(e.ClientID));

                                if (v != null)
                                {
                                    if (SessionsManager.AddSession(a.Number, e.ClientID, v.RemoteIP, 0) == false)
                                        SessionsManager.RefreshBySocket(e.ClientID);
                                }

                                CallStatusData(a);

                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                CallErrorMessage(new DataErrorArgs(ex.StackTrace, $"{ResourceStrings.Message4667}{ex.Message}"));
            }
        }

        /// <summary>
        ///     Send Answer
        /// </summary>
        /// <param name="clientID">Client ID</param>
        /// <param name="answer">Answer Data</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SendOut(IntPtr clientID, string answer)
        {
            Send(clientID, answer.ToBytes());
        }

        /// <summary>
        ///     Command to Arm
        /// </summary>
        /// <param name="object_number">Number Object</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CommandToArm(string object_number)
        {
            string s = (NumberIsHEX ? HelpersMain.IntToHex(object_number) : object_number);

            ItemSession[] l = SessionsManager.GetSessions(object_number).ToArray();
            for (int i = 0; i < l.Length; i++)
            {
                ItemSession h = l[i];

                SendOut(h.SocketID, StringExtensions.BuildArmCommand(s, "3130303031303030"));
            }
        }

        /// <summary>
        ///     Command to Arm
        /// </summary>
        /// <param name="object_number">Number Object</param>
        /// <param name="user">Number User</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CommandToArm(string object_number, int user)
        {
            string s = (NumberIsHEX ? HelpersMain.IntToHex(object_number) : object_number);

            if (user < 0 || user > 999)
                user = 1;

            ItemSession[] l = SessionsManager.GetSessions(object_number).ToArray();
            for (int i = 0; i < l.Length; i++)
            {
                ItemSession h = l[i];

                SendOut(h.SocketID, StringExtensions.BuildArmCommand(s, user.ToString()));
            }
        }

        /// <summary>
        ///     Command to Arm
        /// </summary>
        /// <param name="object_number">Number Object</param>
        /// <param name="section">Number Section</param>
        /// <param name="user">Number User</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CommandToArm(string object_number, int section, int user)
        {
            string h = (NumberIsHEX ? HelpersMain.IntToHex(object_number) : object_number);

            if (user < 0 || user > 999)
                user = 1;

            ItemSession[] l = SessionsManager.GetSessions(object_number).ToArray();
            for (int i = 0; i < l.Length; i++)
            {
                ItemSession k = l[i];

                SendOut(k.SocketID, StringExtensions.BuildArmCommandWithSection(h, section.ToString(), user.ToString()));
            }
        }

        /// <summary>
        ///     Command to Disarm
        /// </summary>
        /// <param name="object_number">Number Object</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CommandToDisarm(string object_number)
        {
            string s = (NumberIsHEX ? HelpersMain.IntToHex(object_number) : object_number);

            ItemSession[] l = SessionsManager.GetSessions(object_number).ToArray();
            for (int i = 0; i < l.Length; i++)
            {
                ItemSession h = l[i];

                SendOut(h.SocketID, StringExtensions.BuildDisarmCommand(s, "3100"));
            }
        }

        /// <summary>
        ///     Command To Disarm
        /// </summary>
        /// <param name="object_number">Number Object</param>
        /// <param name="user">Number User</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CommandToDisarm(string object_number, int user)
        {
            string s = (NumberIsHEX ? HelpersMain.IntToHex(object_number) : object_number);

            if (user < 0 || user > 999)
                user = 1;

            ItemSession[] l = SessionsManager.GetSessions(object_number).ToArray();
            for (int i = 0; i < l.Length; i++)
            {
                ItemSession h = l[i];

                SendOut(h.SocketID, StringExtensions.BuildDisarmCommand(s, user.ToString()));
            }
        }

        /// <summary>
        ///     Command to Disarm
        /// </summary>
        /// <param name="object_number">Number Object</param>
        /// <param name="section">Number Section</param>
        /// <param name="user">Number User</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CommandToDisarm(string object_number, int section, int user)
        {
            string h = (NumberIsHEX ? HelpersMain.IntToHex(object_number) : object_number);

            if (user < 0 || user > 999)
                user = 1;

            ItemSession[] l = SessionsManager.GetSessions(object_number).ToArray();
            for (int i = 0; i < l.Length; i++)
            {
                ItemSession k = l[i];

                SendOut(k.SocketID, StringExtensions.BuildDisarmCommandWithSection(h, section.ToString(), user.ToString()));
            }
        }

        /// <summary>
        ///     Command Out On
        /// </summary>
        /// <param name="object_number">Number Object</param>
        /// <param name="out_number">Number Out</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CommandOutOn(string object_number, int out_number)
        {
            string h = (NumberIsHEX ? HelpersMain.IntToHex(object_number) : object_number);

            if (out_number < 0 || out_number > 999)
                return;

            ItemSession[] l = SessionsManager.GetSessions(object_number).ToArray();
            for (int i = 0; i < l.Length; i++)
            {
                ItemSession k = l[i];

                SendOut(k.SocketID, StringExtensions.BuildOutOnCommand(h, out_number.ToString()));
            }
        }

        /// <summary>
        ///     Command Out Off
        /// </summary>
        /// <param name="object_number">Number Object</param>
        /// <param name="out_number">Number Out</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CommandOutOff(string object_number, int out_number)
        {
            string h = (NumberIsHEX ? HelpersMain.IntToHex(object_number) : object_number);

            if (out_number < 0 || out_number > 999)
                return;

            ItemSession[] l = SessionsManager.GetSessions(object_number).ToArray();
            for (int i = 0; i < l.Length; i++)
            {
                ItemSession k = l[i];

                SendOut(k.SocketID, StringExtensions.BuildOutOffCommand(h, out_number.ToString()));
            }
        }
    }
}
