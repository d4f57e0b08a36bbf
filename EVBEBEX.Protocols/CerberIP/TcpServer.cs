/*
 * Handles CerberIP text traffic from connected clients and sends arm, disarm and output commands
 * back to them. SocketServer_ReceiveMessage splits each message into records and classifies each
 * one. Heartbeats refresh the sender's session. Main packets are acknowledged, registered as a
 * session under their object number, and raised as normal or duplicate data depending on the
 * packet queue. Answer records register the session and raise a status event. The command methods
 * convert the object number to hex when NumberIsHEX is set, look sessions up by the unconverted
 * number, and write the built command to each matching socket through SendOut.
 */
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

        /// <summary>
        /// The port is handed straight to the base server; the parameterless constructor leaves the
        /// choice to the base class.
        /// </summary>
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
            // When true, incoming numbers are parsed as hex and every outbound command converts
            // the object number with HelpersMain.IntToHex before building the payload.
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
            // The base handler runs before any record is parsed, so its handling of the raw
            // message happens even if parsing below throws.
            base.SocketServer_ReceiveMessage(sender, e);

            try
            {
                // One message may carry several records, which are handled independently in order.
                string[] records = PacketParser.SplitRecords(e.MessageString);

                for (int i = 0; i < records.Length; i++)
                {
                    string record = records[i];

                    // A record whose kind matches none of the three cases is skipped without any
                    // reply.
                    switch (PacketParser.ClassifyMessage(record))
                    {
                        case MessageKind.Heartbeat:
                            // A heartbeat only refreshes an existing entry for this socket; within
                            // this class, sessions are added only from main and answer records.
                            SessionsManager.RefreshBySocket(e.ClientID);
                            break;

                        case MessageKind.Main:
                            {
                                ItemMainPacket packet = PacketParser.ParseMainPacket(record, NumberIsHEX);

                                // A null packet means the record did not parse; it gets no
                                // acknowledgement and no event, and the remaining records
                                // continue.
                                if (packet == null)
                                    break;

                                // The acknowledgement fields are cut from fixed positions of the
                                // raw record, so it must be at least 24 characters long. A
                                // 20-character record makes Substring(22, 2) throw, and the catch
                                // below then abandons every later record in the message.
                                string number = record.Substring(5, 8);
                                string suffix = record.Substring(22, 2);

                                // The connection is looked up only for its remote IP. If the
                                // client is no longer listed, the session is left alone but the
                                // acknowledgement is still sent.
                                SocketValue connection = SocketServer.ConnectionList.Find(c => c.SocketID.Equals(e.ClientID));

                                if (connection != null)
                                {
                                    // When AddSession returns false, the session for this socket
                                    // is refreshed instead of added.
                                    if (SessionsManager.AddSession(packet.Number, e.ClientID, connection.RemoteIP, 0) == false)
                                        SessionsManager.RefreshBySocket(e.ClientID);
                                }

                                // The acknowledgement is the raw 8-character number followed by
                                // the 2-character suffix, 10 characters in all. It is sent before
                                // any data event is raised.
                                SendOut(e.ClientID, StringExtensions.ConcatStrings(number, suffix));

                                // Counts every parsed main packet, including ones that are then
                                // reported as duplicates.
                                ReceivePacket++;

                                // Upsert returning true, judged with FilterTimeout and
                                // FilterOnlyMain, routes the packet to the duplicate event; any
                                // other result raises the normal data event.
                                if (GetPacketQueue().Upsert(packet, FilterTimeout, FilterOnlyMain) == true)
                                    CallReceiveDataDouble(packet);
                                else
                                    CallReceiveData(packet);

                                break;
                            }

                        case MessageKind.Answer:
                            {
                                // Answer records are never acknowledged; they only update the
                                // session and raise a status event.
                                ItemAnswerPacket answer = PacketParser.TryConvertToAnswer(record, NumberIsHEX);

                                if (answer == null)
                                    break;

                                SocketValue connection = SocketServer.ConnectionList.Find(c => c.SocketID.Equals(e.ClientID));

                                if (connection != null)
                                {
                                    if (SessionsManager.AddSession(answer.Number, e.ClientID, connection.RemoteIP, 0) == false)
                                        SessionsManager.RefreshBySocket(e.ClientID);
                                }

                                CallStatusData(answer);

                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception in any record stops the rest of this message. It is reported with
                // its stack trace and its message prefixed by a resource string, and it is not
                // rethrown.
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
            // Every outbound command passes through here; the ToBytes extension turns the text
            // into the bytes sent on the socket.
            Send(clientID, answer.ToBytes());
        }

        /// <summary>
        ///     Command to Arm
        /// </summary>
        /// <param name="object_number">Number Object</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CommandToArm(string object_number)
        {
            // The converted number is used only inside the payload; the session lookup below still
            // uses the caller's original string.
            string number = (NumberIsHEX ? HelpersMain.IntToHex(object_number) : object_number);

            // ToArray takes a snapshot so the loop walks a fixed list. With no sessions for this
            // number, nothing is sent and no error is raised.
            ItemSession[] sessions = SessionsManager.GetSessions(object_number).ToArray();
            for (int i = 0; i < sessions.Length; i++)
            {
                ItemSession session = sessions[i];

                // A fixed literal takes the place of the user field that the other overload fills
                // from its user argument.
                SendOut(session.SocketID, StringExtensions.BuildArmCommand(number, "3130303031303030"));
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
            string number = (NumberIsHEX ? HelpersMain.IntToHex(object_number) : object_number);

            // A user outside 0 to 999 is replaced by 1, so 1500 or -3 both send "1" while 42 sends
            // "42".
            if (user < 0 || user > 999)
                user = 1;

            ItemSession[] sessions = SessionsManager.GetSessions(object_number).ToArray();
            for (int i = 0; i < sessions.Length; i++)
            {
                ItemSession session = sessions[i];

                SendOut(session.SocketID, StringExtensions.BuildArmCommand(number, user.ToString()));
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
            string number = (NumberIsHEX ? HelpersMain.IntToHex(object_number) : object_number);

            if (user < 0 || user > 999)
                user = 1;

            ItemSession[] sessions = SessionsManager.GetSessions(object_number).ToArray();
            for (int i = 0; i < sessions.Length; i++)
            {
                ItemSession session = sessions[i];

                // Only user is clamped; section goes through ToString unchanged, so section 2 with
                // user 1500 builds the command from "2" and "1".
                SendOut(session.SocketID, StringExtensions.BuildArmCommandWithSection(number, section.ToString(), user.ToString()));
            }
        }

        /// <summary>
        ///     Command to Disarm
        /// </summary>
        /// <param name="object_number">Number Object</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CommandToDisarm(string object_number)
        {
            string number = (NumberIsHEX ? HelpersMain.IntToHex(object_number) : object_number);

            ItemSession[] sessions = SessionsManager.GetSessions(object_number).ToArray();
            for (int i = 0; i < sessions.Length; i++)
            {
                ItemSession session = sessions[i];

                // As in the single-argument arm command, a fixed literal replaces the user field.
                SendOut(session.SocketID, StringExtensions.BuildDisarmCommand(number, "3100"));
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
            string number = (NumberIsHEX ? HelpersMain.IntToHex(object_number) : object_number);

            // The same clamp as the arm commands applies: any out-of-range user becomes 1.
            if (user < 0 || user > 999)
                user = 1;

            ItemSession[] sessions = SessionsManager.GetSessions(object_number).ToArray();
            for (int i = 0; i < sessions.Length; i++)
            {
                ItemSession session = sessions[i];

                SendOut(session.SocketID, StringExtensions.BuildDisarmCommand(number, user.ToString()));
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
            string number = (NumberIsHEX ? HelpersMain.IntToHex(object_number) : object_number);

            if (user < 0 || user > 999)
                user = 1;

            ItemSession[] sessions = SessionsManager.GetSessions(object_number).ToArray();
            for (int i = 0; i < sessions.Length; i++)
            {
                ItemSession session = sessions[i];

                // Section is passed unchecked here too; only user is forced into the 0 to 999
                // range.
                SendOut(session.SocketID, StringExtensions.BuildDisarmCommandWithSection(number, section.ToString(), user.ToString()));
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
            string number = (NumberIsHEX ? HelpersMain.IntToHex(object_number) : object_number);

            // Unlike the user clamp, an out-of-range output number sends nothing at all: 1000 or
            // -1 return before any session is looked up.
            if (out_number < 0 || out_number > 999)
                return;

            ItemSession[] sessions = SessionsManager.GetSessions(object_number).ToArray();
            for (int i = 0; i < sessions.Length; i++)
            {
                ItemSession session = sessions[i];

                // The output number is sent as plain decimal text, e.g. 7 becomes "7", even when
                // NumberIsHEX converts the object number.
                SendOut(session.SocketID, StringExtensions.BuildOutOnCommand(number, out_number.ToString()));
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
            string number = (NumberIsHEX ? HelpersMain.IntToHex(object_number) : object_number);

            // Uses the same silent range check as CommandOutOn, so on and off accept exactly the
            // same output numbers.
            if (out_number < 0 || out_number > 999)
                return;

            ItemSession[] sessions = SessionsManager.GetSessions(object_number).ToArray();
            for (int i = 0; i < sessions.Length; i++)
            {
                ItemSession session = sessions[i];

                SendOut(session.SocketID, StringExtensions.BuildOutOffCommand(number, out_number.ToString()));
            }
        }
    }
}
