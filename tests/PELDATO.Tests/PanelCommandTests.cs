/*
 * Tests Udp's command decoding, Udp's sending and WebSock's answer to a plain HTTP request. The
 * Parse helper builds a Udp whose callback records each raised code and data pair in order, then
 * calls the private Parse method through reflection with each command's UTF-8 bytes and their
 * length. The main window's WebSock already listens on port 51514 when the WebSock test runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Xunit;

namespace PELDATO.Tests
{
    [Collection("Program")]
    public class PanelCommandTests
    {
        /// <summary>
        /// Mono's Socket.ReceiveFrom throws on the IPv4 remote end point that Udp.RxRound hands to
        /// its dual-mode socket, so the datagrams are handed to Udp's decoding as RxRound does.
        /// </summary>
        private static List<Tuple<int, ulong>> Parse(params string[] commands)
        {
            // Holds one entry per raised event, in the order raised; a command that raises nothing
            // adds nothing.
            List<Tuple<int, ulong>> raised = new List<Tuple<int, ulong>>();
            Udp udp = new Udp((eventCode, eventData) => raised.Add(Tuple.Create(eventCode, eventData)));
            MethodInfo parse = typeof(Udp).GetMethod("Parse", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (string command in commands)
            {
                byte[] datagram = Encoding.UTF8.GetBytes(command);
                parse.Invoke(udp, new object[] { datagram, datagram.Length });
            }
            return raised;
        }

        [Fact]
        public void Udp_CommandsOfEachGroupGiveTheirCodes()
        {
            List<Tuple<int, ulong>> raised = Parse("KeyDown:time:3sec:Fade", "KeyUp:call:ROI3:[2]",
                "Press:move:Zoom In:Mid:[1]", "Touch:src:Prev:[2]", "KeyDown:sw:MODE", "Rotate:rtime:2sec:0.5sec");

            // The sequence comparison is ordered, so each command must raise exactly one event.
            Assert.Equal(new[] { 0x00015430, 0x00021320, 0x00042521, 0x00033802, 0x00014300, 0x000580C6 },
                raised.Select(e => e.Item1));
            // None of these commands carries event data, so every data value must be zero.
            Assert.All(raised, e => Assert.Equal(0UL, e.Item2));
        }

        [Fact]
        public void Udp_CommandWithData_GivesItsEventData()
        {
            // Single fails unless the command raises exactly one event.
            Tuple<int, ulong> pinp = Parse("KeyDown:pinp:1:2:128:2:224:1:10:20:1:3").Single();

            Assert.Equal(0x0201A001, pinp.Item1);
            Assert.Equal(0x0301140A01E00280UL, pinp.Item2);
        }

        [Fact]
        public void Udp_MalformedOrUnknownCommands_RaiseNothing()
        {
            // Any event raised by any of these commands makes the list non-empty and fails the
            // test.
            Assert.Empty(Parse("KeyDown", "Hold:save", "KeyDown:zoom:Left", "KeyDown:move:Left:Fast",
                "KeyDown:call:ROI9:[1]", "KeyDown:enc:1:x:0:4"));
        }

        [Fact]
        public void Udp_Send_ReachesTheLocalPeer()
        {
            // The peer is bound to loopback port 51515 before Send runs, and the 5000 ms timeout
            // makes Receive throw instead of hanging if nothing arrives.
            using (UdpClient peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 51515)))
            {
                peer.Client.ReceiveTimeout = 5000;
                new Udp().Send(new byte[] { 0x30, 0x54, 0x01, 0x00, 0x00 });

                IPEndPoint from = null;
                Assert.Equal(new byte[] { 0x30, 0x54, 0x01, 0x00, 0x00 }, peer.Receive(ref from));
            }
        }

        /// <summary>
        /// Polls until a listener answers a plain HTTP request; 0 when none does.
        /// </summary>
        private static HttpStatusCode PlainRequestStatus()
        {
            // Allows up to 50 attempts, with a 100 ms pause after each connection failure.
            for (int attempt = 0; attempt < 50; attempt++)
            {
                try
                {
                    WebRequest request = WebRequest.Create("http://localhost:51514/ws/");
                    request.Timeout = 5000;
                    // A success status raises no exception, so the loop simply tries again; only
                    // an error status returns.
                    request.GetResponse().Close();
                }
                catch (WebException e) when (e.Response != null)
                {
                    return ((HttpWebResponse)e.Response).StatusCode;
                }
                catch (WebException e) when (e.Status != WebExceptionStatus.Timeout)
                {
                    Thread.Sleep(100);
                }
            }
            // Zero is not the expected BadRequest, so a caller that asserts on it fails.
            return 0;
        }

        /// <summary>
        /// The main window's WebSock answers a request that is not a WebSocket upgrade with 400,
        /// and then lets the port go, so that StartRx can listen on it again.
        /// </summary>
        [Fact]
        public void WebSock_PlainHttpRequest_IsAnswered400_ThenStartRxListensAgain()
        {
            Assert.Equal(HttpStatusCode.BadRequest, PlainRequestStatus());

            Thread.Sleep(500);
            // The new instance has a no-op callback; the second request checks that the new
            // listener gives the same 400 answer.
            new WebSock(eventCode => { }).StartRx();
            Assert.Equal(HttpStatusCode.BadRequest, PlainRequestStatus());
        }
    }
}
