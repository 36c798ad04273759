/*
 * Accepts one WebSocket client on a local HTTP listener, turns each colon-separated text command
 * into an integer event code and raises WebSockRx with it. StartRx runs RxRound on the thread
 * pool; RxRound reassembles each text message and hands it to Parse, which adds a KeyDown or KeyUp
 * base to values for the command group, item and speed. For a held move key a 50 ms timer keeps
 * raising the last move code until the next message stops it. Send is separate and sends one UDP
 * datagram to a fixed loopback port.
 */
using System;
using System.Net;
using System.Text;
using System.Threading;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Threading.Tasks;
using System.Timers;

internal class WebSock
{
    /// <summary>
    /// The key state sits in bit 16 or 17, above the t_TimeSw values of 0x100 to 0x400 that Parse
    /// adds on top.
    /// </summary>
    private const int KeyDown = 0x10000;
    private const int KeyUp = 0x20000;

    private enum t_TimeSw
    {
        Cut = 0x100,
        Default = 0x200,
        Inc1Sec = 0x300,
        Dec1Sec = 0x400
    }

    private System.Timers.Timer timer;
    /// <summary>
    /// The last code built by Parse; OnElapsedTimer reads it from the timer thread to repeat moves.
    /// </summary>
    private int eventCode;

    // Define a WebSock Event
    public event WebSockEventHandler WebSockRx;

    public WebSock()
    {

    }
    public WebSock(WebSockEventHandler wsRx)
    {
        WebSockRx += wsRx;
    }

    /// <summary>
    /// Each call starts one listener that serves a single connection; once that client leaves,
    /// RxRound returns and StartRx must be called again to accept another.
    /// </summary>
    public void StartRx()
    {
        Task.Run(() =>
        {
            RxRound();
        });
    }

    /// <summary>
    /// Awaits one incoming request, upgrades it to a WebSocket and then reads messages until the
    /// client closes, sends binary, sends an overlong message or an exception occurs.
    /// </summary>
    public async void RxRound()
    {
        HttpListener listener = new HttpListener();
        try
        {
            listener.Prefixes.Add("http://localhost:51514/ws/");
            listener.Start();
            HttpListenerContext context = await listener.GetContextAsync();

            // A plain HTTP request gets 400 and ends the method without waiting for another
            // request.
            if (!context.Request.IsWebSocketRequest)
            {
                context.Response.StatusCode = 400;
                context.Response.Close();
                return;
            }

            HttpListenerWebSocketContext websocketContext = await context.AcceptWebSocketAsync(null);
            WebSocket socket = websocketContext.WebSocket;

            // Made per connection and shared by Parse and OnElapsedTimer; AutoReset keeps its
            // default of true, so once started it fires until stopped.
            timer = new System.Timers.Timer();
            timer.Elapsed += new ElapsedEventHandler(OnElapsedTimer);
            timer.Interval = 50;

            // One 1024-byte buffer is reused for every message, and each message is decoded from
            // offset 0.
            byte[] buffer = new byte[1024];
            while (true)
            {
                ArraySegment<byte> receivedSegment = new ArraySegment<byte>(buffer);
                WebSocketReceiveResult result = await socket.ReceiveAsync(receivedSegment, CancellationToken.None); // 受信したらここに戻ってくる

                if (result.MessageType == WebSocketMessageType.Close)
                {
                    await socket.CloseAsync(WebSocketCloseStatus.NormalClosure, "OK", CancellationToken.None);
                    return;
                }

                if (result.MessageType == WebSocketMessageType.Binary)
                {
                    await socket.CloseAsync(WebSocketCloseStatus.InvalidMessageType, "I don't do binary", CancellationToken.None);
                    return;
                }

                int count = result.Count;
                // A message split over frames is appended after the bytes already read: with
                // frames of 600 and 500 bytes the second read has room for only 424, count reaches
                // 1024 while the message is unfinished, and the connection is closed.
                while (!result.EndOfMessage)
                {
                    if (count >= buffer.Length)
                    {
                        await socket.CloseAsync(WebSocketCloseStatus.InvalidPayloadData, "That's too long", CancellationToken.None);
                        return;
                    }
                    receivedSegment = new ArraySegment<byte>(buffer, count, buffer.Length - count);
                    result = await socket.ReceiveAsync(receivedSegment, CancellationToken.None);
                    count += result.Count;
                }

                // Parse runs on this receive path, so one-shot WebSockRx handlers run here rather
                // than on the timer.
                Parse(buffer, count);

                System.Console.WriteLine(Encoding.UTF8.GetString(buffer, 0, count));
            }
        }
        catch (Exception e)
        {
            // A dropped client, a message with too few parts or a port in use ends the loop.
            System.Console.WriteLine(e.Message);
        }
        finally
        {
            // Any return also ends a held move and lets the port go, so StartRx can listen again.
            timer?.Stop();
            listener.Close();
        }
    }

    private void Parse(byte[] message, int size)
    {
        // A message such as KeyDown:move:Left:Fast splits into four parts; groups that need fewer
        // parts, such as save, ignore any extra ones.
        string[] strs = Encoding.UTF8.GetString(message, 0, size).Split(':');

        // Every message, even one rejected below, first stops the repeat timer, so a KeyUp or any
        // other command ends a held move.
        timer.Stop();
        switch (strs[0])
        {
            case "KeyDown":
                this.eventCode = KeyDown;
                break;
            case "KeyUp":
                this.eventCode = KeyUp;
                break;
            // An unknown key state returns before eventCode is touched, so it still holds the
            // previous code.
            default:
                return;
        }

        // Each group and item adds its own value to the base; an unknown word at any level returns
        // without raising the event, leaving a partial sum in eventCode.
        switch (strs[1])
        {
            case "call":
                this.eventCode += (int)t_Sw.Call;
                switch (strs[2])
                {
                    case "ROI1":
                        this.eventCode += (int)t_Call.ROI1;
                        break;
                    case "ROI2":
                        this.eventCode += (int)t_Call.ROI2;
                        break;
                    case "ROI3":
                        eventCode += (int)t_Call.ROI3;
                        break;
                    case "ROI4":
                        this.eventCode += (int)t_Call.ROI4;
                        break;
                    case "ROI5":
                        this.eventCode += (int)t_Call.ROI5;
                        break;
                    case "ROI6":
                        this.eventCode += (int)t_Call.ROI6;
                        break;
                    case "ROI7":
                        this.eventCode += (int)t_Call.ROI7;
                        break;
                    case "ROI8":
                        this.eventCode += (int)t_Call.ROI8;
                        break;
                    default:
                        return;
                }
                // Call entries need a fourth part of [1] or [2].
                switch (strs[3])
                {
                    case "[1]":
                        this.eventCode += (int)t_Time.T1;
                        break;
                    case "[2]":
                        this.eventCode += (int)t_Time.T2;
                        break;
                    default:
                        return;
                }
                break;
            case "move":
                this.eventCode += (int)t_Sw.Move;
                switch (strs[2])
                {
                    case "Left":
                        this.eventCode += (int)t_Move.Left;
                        break;
                    case "Right":
                        this.eventCode += (int)t_Move.Right;
                        break;
                    case "Up":
                        this.eventCode += (int)t_Move.Up;
                        break;
                    case "Down":
                        this.eventCode += (int)t_Move.Down;
                        break;
                    case "Zoom In":
                        this.eventCode += (int)t_Move.ZoomIn;
                        break;
                    case "Zoom Out":
                        this.eventCode += (int)t_Move.ZoomOut;
                        break;
                    case "Center":
                        this.eventCode += (int)t_Move.Center;
                        break;
                    case "Full":
                        this.eventCode += (int)t_Move.Full;
                        break;
                    default:
                        return;
                }
                switch (strs[3])
                {
                    // The speed word only changes the value added to the code; the repeat interval
                    // is 50 ms for all three.
                    case "Fast":
                        this.eventCode += (int)t_Time.T1;
                        timer.Interval = 50;
                        break;
                    case "Mid":
                        this.eventCode += (int)t_Time.T2;
                        timer.Interval = 50;
                        break;
                    case "Slow":
                        this.eventCode += (int)t_Time.T3;
                        timer.Interval = 50;
                        break;
                    default:
                        return;
                }
                // Only a key press starts repeating; a KeyUp was already stopped above and is
                // raised once.
                if (strs[0] == "KeyDown")
                    timer.Start();
                break;
            case "src":
                this.eventCode += (int)t_Sw.Src;
                switch (strs[2])
                {
                    case "MAIN IN":
                        this.eventCode += (int)t_Src.MainIn;
                        break;
                    case "SUB IN":
                        this.eventCode += (int)t_Src.SubIn;
                        break;
                    case "STILL 1":
                        this.eventCode += (int)t_Src.Still1;
                        break;
                    case "STILL 2":
                        this.eventCode += (int)t_Src.Still2;
                        break;
                    case "STILL 3":
                        this.eventCode += (int)t_Src.Still3;
                        break;
                    case "STILL 4":
                        this.eventCode += (int)t_Src.Still4;
                        break;
                    case "Inc":
                        this.eventCode += (int)t_Src.Inc;
                        break;
                    case "Dec":
                        this.eventCode += (int)t_Src.Dec;
                        break;
                    default:
                        return;
                }
                break;
            case "sw":
                this.eventCode += (int)t_Sw.Sw;
                switch (strs[2])
                {
                    case "[1]":
                        this.eventCode += (int)t_Swx.SW1;
                        break;
                    case "[2]":
                        this.eventCode += (int)t_Swx.SW2;
                        break;
                    case "MODE":
                        this.eventCode += (int)t_Swx.Mode;
                        break;
                    default:
                        return;
                }
                break;
            case "time":
                this.eventCode += (int)t_Sw.Time;
                switch (strs[2])
                {
                    case "Cut":
                        this.eventCode += (int)t_TimeSw.Cut;
                        break;
                    case "Default":
                        this.eventCode += (int)t_TimeSw.Default;
                        break;
                    case "Inc 1sec":
                        this.eventCode += (int)t_TimeSw.Inc1Sec;
                        break;
                    case "Dec 1sec":
                        this.eventCode += (int)t_TimeSw.Dec1Sec;
                        break;
                    default:
                        return;
                }
                break;
            // save takes no further parts: KeyUp:save gives 0x20000 plus the t_Sw.Save value.
            case "save":
                this.eventCode += (int)t_Sw.Save;
                break;
            default:
                return;
        }
        // Reached only when every part matched; for example KeyDown:time:Cut gives 0x10000 plus
        // the t_Sw.Time value plus 0x100.
        WebSockRx.Invoke(eventCode);
    }

    public void Send(byte[] data)
    {
        //ソケットも何度も作成するのは不効率だが、プロトタイプなので、気にしない
        IPEndPoint serverEndPoint = new IPEndPoint(IPAddress.Parse("127.0.0.1"), 12345);
        // A new UDP socket is made and disposed on every call; the array goes out as one datagram
        // and no reply is awaited.
        using (Socket sock = new Socket(SocketType.Dgram, ProtocolType.Udp))
        {
            sock.SendTo(data, serverEndPoint);
        }
    }

    /// <summary>
    /// Runs every 50 ms on a thread-pool thread while a move key is held, raising WebSockRx with
    /// the same code each time; the mask keeps only the group bits of the code for the test.
    /// </summary>
    private void OnElapsedTimer(Object sender, ElapsedEventArgs e)
    {
        // Sw.Moveイベントだけを通す
        if ((eventCode & (int)t_Sw.allBits) == (int)t_Sw.Move)
            WebSockRx.Invoke(eventCode);
    }
}
