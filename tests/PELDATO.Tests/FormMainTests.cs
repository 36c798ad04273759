/*
 * Drives the one FormMain that ProgramFixture holds for the "Program" collection, finding controls
 * by name and clicking them, as a user would. Test mode comes from FormTestMode's buttons or from
 * the form's enable methods. Measurements go to a peer that the test runs itself on loopback port
 * 23. The form is shared, so the test panel's mode carries over from one test to the next, and
 * each measuring test sets its mode first.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace PELDATO.Tests
{
    [Collection("Program")]
    public class FormMainTests
    {
        private readonly FormMain main;

        public FormMainTests(ProgramFixture fixture)
        {
            main = fixture.Main;
        }

        private T Find<T>(string name) where T : Control
        {
            return ProgramFixture.Find<T>(main, name);
        }

        private string Measure(string address)
        {
            Find<TextBox>("textBox_Address").Text = address;
            // PerformClick runs button_Measure_Click at once on this thread, so the result box is
            // already filled when it returns.
            Find<Button>("button_Measure").PerformClick();
            return Find<TextBox>("textBox_Result").Text;
        }

        private void ChooseMode(string button)
        {
            FormTestMode testMode = new FormTestMode();
            testMode.Owner = main;
            // Show, not ShowDialog, so the call returns and the button can be clicked. The
            // dialog's Owner is the shared form whose panel the tests then check.
            testMode.Show();
            ProgramFixture.Find<Button>(testMode, button).PerformClick();
        }

        /// <summary>
        /// A test peer of the test's own on port 23: it reads one command line and answers it.
        /// </summary>
        private static Task<string> ServeOneCommand(TcpListener listener, string values)
        {
            // The peer runs on its own task because AcceptTcpClient blocks while Measure connects
            // from the test thread.
            return Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (StreamReader reader = new StreamReader(client.GetStream()))
                {
                    string command = reader.ReadLine();
                    // The answer echoes the command, then a colon and the values, then CRLF.
                    byte[] answer = System.Text.Encoding.UTF8.GetBytes(command + ":" + values + "\r\n");
                    client.GetStream().Write(answer, 0, answer.Length);
                    return command;
                }
            });
        }

        [Fact]
        public void Start_WithNoDeviceListed_ShowsNotConnected()
        {
            Assert.Equal("Not connected", Find<Label>("label_Status").Text);
        }

        [Fact]
        public void TestModeButtons_ShowAndHideTheTestPanel()
        {
            GroupBox panel = Find<GroupBox>("groupBox_Test");

            ChooseMode("btn_ExecFCT");
            Assert.True(panel.Visible && panel.Enabled);
            Assert.Equal("FCT", panel.Text);

            ChooseMode("button_End");
            Assert.False(panel.Visible || panel.Enabled);

            ChooseMode("button_ProductTest");
            Assert.True(panel.Visible && panel.Enabled);
            Assert.Equal("Product Test", panel.Text);
        }

        [Fact]
        public async Task Measure_SendsEachModesCommandToThePeerAndShowsItsValues()
        {
            // The peer runs on the port that Tcp connects to.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 23);
            listener.Start();
            try
            {
                main.enableFCT();
                Task<string> command = ServeOneCommand(listener, "1.00,2.00,3.00");
                // The test expects the values to be split at their commas and joined again with ",
                // ".
                Assert.Equal("1.00, 2.00, 3.00", Measure("127.0.0.1"));
                Assert.Equal("FCT", await command);

                main.enableProductTest();
                // The same listener takes the second connection, since each Measure opens and
                // closes its own Tcp.
                command = ServeOneCommand(listener, "OK");
                Assert.Equal("OK", Measure("127.0.0.1"));
                Assert.Equal("PRODUCT", await command);
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>
        /// The peer answers without a line end and keeps the connection open: once the read times
        /// out, the answer is returned as it came.
        /// </summary>
        [Fact]
        public async Task ExecCommand_AnswerWithoutLineEnd_IsReturnedOnceTheReadTimesOut()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 23);
            listener.Start();
            try
            {
                Task<TcpClient> peer = listener.AcceptTcpClientAsync();
                Tcp tcp = new Tcp();
                // An empty string from Open means it connected.
                Assert.Equal("", tcp.Open("127.0.0.1"));
                using (TcpClient client = await peer)
                {
                    // The answer is written before the command is sent and has no line end, so
                    // only the read timeout can end ExecCommand.
                    byte[] answer = System.Text.Encoding.UTF8.GetBytes("FCT:1.00,2.00,3.00");
                    client.GetStream().Write(answer, 0, answer.Length);

                    Task<string> received = Task.Run(() => tcp.ExecCommand("FCT"));
                    // The 15 s delay limits the wait, so a read that never ends fails the test
                    // instead of hanging it.
                    Assert.Same(received, await Task.WhenAny(received, Task.Delay(15000)));
                    Assert.Equal("FCT:1.00,2.00,3.00", await received);
                }
                tcp.Close();
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void Measure_WithEmptyAddress_SendsNothingAndShowsPlaceholders()
        {
            main.enableFCT();
            // An empty address makes Open report no error and sends nothing. The empty answer then
            // shows placeholders in FCT mode and an empty string in product mode.
            Assert.Equal("x.xx, y.yy, z.zz", Measure(""));

            main.enableProductTest();
            Assert.Equal("", Measure(""));
        }

        [Fact]
        public void Measure_WhenRefused_ShowsTheError()
        {
            main.enableFCT();
            // Nothing listens on port 23 at this point, so the connection is refused, and Open's
            // error text goes to the result box.
            Assert.Contains("refused", Measure("127.0.0.1"), System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
