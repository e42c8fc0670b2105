/*
 * Exercises the Swift infrastructure on its own, outside the game. The network tests connect a
 * ManualFacade to a loopback TcpListener and pump the facade through Next until the channel yields
 * a packet. That packet may be a lifecycle code (Opened, Closed, OpenFailed) or one that the
 * server side echoed or wrote in pieces. The other tests check Reader's behaviour on short bodies,
 * a FileTable written and then reloaded from its two files, Trace.Assert's logging, and the chat
 * filter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Logic.NFeature.NProperty.NAction.NBase;
using Swift.Infra;
using Swift.Infra.IO;
using Swift.Infra.NFlyweight;
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class SwiftTests
    {
        // Pumps the facade until the channel hands out a packet.
        private static Reader Next(ManualFacade facade, IChannel channel)
        {
            // 500 tries with a 10 ms sleep after each give a wait of roughly five seconds before
            // the timeout.
            for (int i = 0; i < 500; i++)
            {
                // The facade is pumped before each Read, because a channel's packets are read only
                // after a facade Update.
                facade.Update();
                Reader reader = channel.Read();
                if (reader != null)
                {
                    return reader;
                }
                Thread.Sleep(10);
            }
            throw new TimeoutException("no packet");
        }

        // Receives one whole packet (header and body) on the server side.
        private static byte[] ReceivePacket(Socket server)
        {
            var bytes = new List<byte>();
            var buffer = new byte[256];
            // The loop first needs the whole header; then the first four bytes, as an Int32, give
            // the body length. For a body of 10 it stops at Header.Size + 10 bytes.
            while (bytes.Count < Header.Size || bytes.Count < Header.Size + BitConverter.ToInt32(bytes.ToArray(), 0))
            {
                int size = server.Receive(buffer);
                // Zero bytes means the peer closed early, which fails the test rather than looping
                // forever.
                Assert.True(size > 0);
                bytes.AddRange(new ArraySegment<byte>(buffer, 0, size));
            }
            return bytes.ToArray();
        }

        private static IChannel Connect(ManualFacade facade, TcpListener listener)
        {
            return facade.TryConnect(IPAddress.Loopback.ToString(), ((IPEndPoint)listener.LocalEndpoint).Port);
        }

        [Fact]
        public void PacketPostedOnChannelComesBackIntoTheActionReader()
        {
            // Port 0 lets the system pick a free port, which Connect reads back from
            // LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var facade = new ManualFacade();
            IChannel channel = Connect(facade, listener);
            using (Socket server = listener.AcceptSocket())
            {
                // The first packet is always the Opened lifecycle code, before any data.
                Assert.Equal(Channel.Opened, Next(facade, channel).Code);

                // MoveTo's order: from tick, from X, to tick, to X, direction; then a string.
                var writer = new Writer(0x10030201u);
                writer.Write(7UL);
                writer.Write(-40);
                writer.Write(9UL);
                writer.Write(120);
                writer.Write(true);
                writer.Write("가a");
                channel.Post(writer);
                // The server sends the received packet straight back, so the channel reads the
                // packet it posted itself.
                server.Send(ReceivePacket(server));

                Reader reader = Next(facade, channel);
                Assert.Equal(0x10030201u, reader.Code);
                // MoveTo.Create reads the five fields in their written order and leaves the string
                // for the reader.
                MoveTo move = MoveTo.Create(reader);
                Assert.Equal(7UL, move.FromTick);
                Assert.Equal(-40, move.FromX);
                Assert.Equal(9UL, move.ToTick);
                Assert.Equal(120, move.ToX);
                Assert.True(move.Direction);
                string text;
                Assert.True(reader.Read(out text));
                Assert.Equal("가a", text);
                // Nothing is left after the string, so the read fails.
                Assert.False(reader.Read(out text));
            }
            // Leaving the using block closes the server socket, which the channel reports as
            // Closed.
            Assert.Equal(Channel.Closed, Next(facade, channel).Code);
            facade.Terminate();
            listener.Stop();
        }

        [Fact]
        public void PacketsJoinedOrSplitOnTheWireArriveWhole()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var facade = new ManualFacade();
            IChannel channel = Connect(facade, listener);
            using (Socket server = listener.AcceptSocket())
            {
                Assert.Equal(Channel.Opened, Next(facade, channel).Code);
                var first = new Writer(1u);
                first.Write((ushort)513);
                var second = new Writer(2u);
                var third = new Writer(3u);
                third.Write("split");
                // The first and second packets go out in one send; the third is sent in two parts
                // split after 5 bytes.
                byte[] joined = new byte[first.ToArray().Length + second.ToArray().Length];
                first.ToArray().CopyTo(joined, 0);
                second.ToArray().CopyTo(joined, first.ToArray().Length);
                server.Send(joined);
                byte[] split = third.ToArray();
                server.Send(split, 0, 5, SocketFlags.None);

                Reader reader = Next(facade, channel);
                ushort value;
                Assert.Equal(1u, reader.Code);
                Assert.True(reader.Read(out value));
                Assert.Equal(513, value);
                // The second packet, which has no body, comes out whole from the same send as the
                // first.
                Assert.Equal(2u, Next(facade, channel).Code);
                facade.Update();
                // With only 5 bytes of the third packet received, the channel holds it back.
                Assert.Null(channel.Read());

                server.Send(split, 5, split.Length - 5, SocketFlags.None);
                reader = Next(facade, channel);
                string text;
                Assert.Equal(3u, reader.Code);
                Assert.True(reader.Read(out text));
                Assert.Equal("split", text);
            }
            facade.Terminate();
            listener.Stop();
        }

        [Fact]
        public void ConnectToAClosedPortReportsOpenFailedOnly()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Taking a free port and stopping the listener leaves a port on which nothing listens.
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var facade = new ManualFacade();
            IChannel channel = facade.TryConnect(IPAddress.Loopback.ToString(), port);
            Assert.Equal(Channel.OpenFailed, Next(facade, channel).Code);
            facade.Update();
            // After OpenFailed, no Closed or other packet follows.
            Assert.Null(channel.Read());
        }

        [Fact]
        public void ShortBodyFailsTheReadAndMovesNothing()
        {
            var reader = new Reader(new Message(5u, new byte[] { 3, 0, 0x41 }));
            int wide;
            // Three bytes are too few for a four-byte int. The reads that follow show the failed
            // read moved nothing.
            Assert.False(reader.Read(out wide));
            // The count (3) is there but its bytes are not: the string fails, leaves null, and
            // the one byte left is still there to read.
            string text;
            Assert.False(reader.Read(out text));
            Assert.Null(text);
            byte rest;
            Assert.True(reader.Read(out rest));
            Assert.Equal(0x41, rest);
            // The single byte was the last, so one more read fails.
            Assert.False(reader.Read(out rest));
        }

        [Fact]
        public void FileTableOffsetsFindEachRecordAfterMultibyteStrings()
        {
            // A unique temp folder keeps parallel runs from sharing table files.
            string root = Path.Combine(Path.GetTempPath(), "swift-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            try
            {
                var table = new FileTable(FileTable.Type.Both);
                using (var device = new DeviceWriter(Path.Combine(root, "t.tbl")))
                {
                    table.OpenWriter(device);
                    // AddWrite starts record 1, named "first"; the writes after it become that
                    // record's fields.
                    table.AddWrite(1, "first");
                    table.Write("한글");
                    table.Write(11);
                    table.AddWrite(2, "second");
                    table.Write("b");
                    table.Write(22);
                }
                // The record offsets go to a separate .ifo file, which Deserialize reads back
                // before the .tbl is opened.
                using (var device = new DeviceWriter(Path.Combine(root, "t.ifo")))
                {
                    table.Serialize(device);
                }

                var loaded = new FileTable(FileTable.Type.Both);
                using (var device = new DeviceReader(Path.Combine(root, "t.ifo")))
                {
                    loaded.Deserialize(device);
                }
                loaded.OpenRead(Path.Combine(root, "t.tbl"));
                // A record is looked up by its name here and by its number below, and both have to
                // land after the multibyte string.
                AReader reader = loaded.GetReader("second");
                string text;
                int value;
                Assert.True(reader.Read(out text));
                Assert.True(reader.Read(out value));
                Assert.Equal("b", text);
                Assert.Equal(22, value);
                reader = loaded.GetReader(1);
                Assert.True(reader.Read(out text));
                Assert.Equal("한글", text);
                // Closes the readers that are still open before the finally block deletes the
                // folder.
                Swift.Infra.NFlyweight.Static.ReadCloser.ForceClose();
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void FailedAssertIsLoggedAsAnErrorAndAHeldOneIsNot()
        {
            var logged = new List<UnityEngine.LogType>();
            UnityEngine.Application.LogCallback callback = (condition, stackTrace, type) =>
            {
                // Only messages with the test's marker are counted, so other log output is
                // ignored.
                if (condition.Contains("swift-assert-"))
                {
                    lock (logged)
                    {
                        logged.Add(type);
                    }
                }
            };
            UnityEngine.Application.logMessageReceived += callback;
            try
            {
                Trace.Assert(true, "swift-assert-held");
                Trace.Assert(false, "swift-assert-failed");
            }
            finally
            {
                UnityEngine.Application.logMessageReceived -= callback;
            }
            // Only the failed assert is logged, and it is logged as an Error; the held one adds
            // nothing.
            Assert.Equal(new[] { UnityEngine.LogType.Error }, logged);
        }

        [Fact]
        public void ChatFilterMasksOnlyTheListedWordInMixedCaseText()
        {
            var vocabulary = new Swift.Infra.NLanguage.ChattingVocabulary();
            Assert.True(vocabulary.InsertBlackList("bad", false));

            string after;
            // "bad" is listed in lower case, yet "BAD" is matched.
            Assert.True(vocabulary.ReplaceBlackList("Hello BAD day", out after));

            // Only the listed word is masked, one asterisk for each letter.
            Assert.Equal("Hello *** day", after);
        }
    }
}
