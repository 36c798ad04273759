/*
 * Listens for colon-separated text commands sent as UDP datagrams to loopback port 51514. Each
 * recognised command becomes a packed 32-bit event code plus an optional 64-bit data word, and
 * UdpRx is raised with the pair; Send sends raw bytes to loopback port 51515. StartRx runs RxRound
 * on a background task, RxRound receives datagrams one at a time and hands each to Parse, and
 * Parse walks the fields through nested switches, adding each field's value into the eventCode
 * field. Every datagram is logged, while one that fails to match a known shape raises nothing.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

/// <summary>
/// Keeps the code under construction in fields rather than locals, so the value carries from one
/// switch level of Parse to the next; Send touches none of this state.
/// </summary>
class Udp
{
    /// <summary>
    /// Packed event code built by Parse. Bits 16-19 hold the kind (1 KeyDown to 5 Rotate), bits
    /// 12-15 the command group (1 call to C alpha), and the lower 12 bits the command's own fields;
    /// enc also writes from bit 20 up, and pinp, split and alpha put INPUT in bits 24-31.
    /// </summary>
    int eventCode;
    /// <summary>
    /// Extra payload for the event, reset to zero at the start of each Parse; only pinp, split and
    /// alpha set it, one masked byte per field starting from the low byte.
    /// </summary>
    ulong eventData;

    /// <summary>
    /// Raised by Parse on the receive thread with (eventCode, eventData). Invoking an event with no
    /// handler throws NullReferenceException, which leaves RxRound and ends the loop, so a handler
    /// has to be attached before the first recognised command arrives.
    /// </summary>
    public event UdpEventHandler UdpRx;

    /// <summary>
    /// Creates an instance with no handler; UdpRx must be subscribed before StartRx receives a
    /// recognised command.
    /// </summary>
    public Udp()
    {
    }

    /// <summary>
    /// Subscribes the given handler at construction, so the event is ready before StartRx is
    /// called.
    /// </summary>
    public Udp(UdpEventHandler udpRx)
    {
        UdpRx += udpRx;
    }

    /// <summary>
    /// Returns at once. The loop runs on a thread-pool task, so every UdpRx handler runs on that
    /// task's thread and not the caller's.
    /// </summary>
    public void StartRx()
    {
        // Calling StartRx a second time starts another loop that tries to bind the same port.
        // An exception ends the loop and is written to the log.
        Task.Run(() =>
        {
            try
            {
                // RxRound never returns normally, so control reaches the catch whenever Bind
                // fails, a receive fails, Parse throws or a UdpRx handler throws.
                RxRound();
            }
            catch (Exception e)
            {
                // Only the message is written, not the stack trace, and the loop is not started
                // again afterwards.
                System.Console.WriteLine(e.Message);
            }
        });
    }

    /// <summary>
    /// Handles datagrams strictly one after another: Parse and every UdpRx handler finish before
    /// the next ReceiveFrom, so datagrams that arrive meanwhile wait in the socket's receive
    /// buffer. The loop has no exit condition and ends only by an exception.
    /// </summary>
    public void RxRound()
    {
        // Binding to the loopback address means only senders on the same machine reach this
        // socket; 51514 is the receive port, while Send targets 51515.
        IPEndPoint localEndPoint = new IPEndPoint(IPAddress.Parse("127.0.0.1"), 51514);
        // ReceiveFrom takes the endpoint by ref and replaces it with each datagram's sender
        // address.
        EndPoint remoteEndPoint = new IPEndPoint(IPAddress.Any, 0);
        Socket receiver = new Socket(SocketType.Dgram, ProtocolType.Udp);

        // Throws SocketException if another socket already holds the port, which is how a second
        // StartRx loop ends.
        receiver.Bind(localEndPoint);

        while (true)
        {
            // A fresh 1024-byte buffer per datagram; only the first length bytes are meaningful,
            // which is why the count is passed to Parse instead of decoding the whole array.
            byte[] message = new byte[1024];
            // Blocks until a datagram arrives and returns its byte count; an empty datagram gives
            // 0 and reaches Parse as an empty string.
            int length = receiver.ReceiveFrom(message, ref remoteEndPoint);
            Parse(message, length);
        }
    }

    /// <summary>
    /// Builds eventCode top-down: the first field sets the kind, the second adds the group, and
    /// later fields add their own slot values. Any unknown value or missing field returns before
    /// UdpRx is raised. Example: "KeyDown:move:Left:Fast:[1]" gives 0x10000 + 0x2000 + 0x100 + 0x10
    /// + 0x1 = 0x00012111. Matching is exact and case-sensitive, so a trailing newline or space on
    /// the last field makes it miss.
    /// </summary>
    void Parse(byte[] message, int size)
    {
        // 로그 표시
        string strtmp = Encoding.UTF8.GetString(message, 0, size);
        // Written for every datagram, including those rejected further down.
        System.Console.WriteLine(strtmp);

        // 명령 문자열을 나눔
        string[] strdiv = strtmp.Split(':');

        // 이벤트 버퍼 초기화
        eventData = 0;

        // 이벤트 종류 (Down, Up, Action)
        switch (strdiv[0])
        {
            // The kind is assigned, not added, which discards whatever the previous datagram left
            // in the field; every later step adds with +=.
            case "KeyDown":
                eventCode = 0x00010000;
                break;
            case "KeyUp":
                eventCode = 0x00020000;
                break;
            case "Touch":
                eventCode = 0x00030000;
                break;
            case "Press":
                eventCode = 0x00040000;
                break;
            case "Rotate":
                eventCode = 0x00050000;
                break;
            // An empty datagram splits into one empty field and ends here, like any unknown kind.
            default:
                return;
        }

        // A kind with no group field, such as "KeyDown" alone, is dropped.
        if (strdiv.Length < 2)
            return;

        // 이벤트 종류
        switch (strdiv[1])
        {
            // ROI 이벤트
            case "call":
                {
                    // call needs four fields: ROI number in bits 8-11 and target in bits 4-7, e.g.
                    // "KeyUp:call:ROI3:[2]" gives 0x20000 + 0x1000 + 0x300 + 0x20 = 0x00021320.
                    eventCode += 0x00001000;
                    // The group is added before the length check; returning here leaves a partial
                    // value in the field, which is never raised and is reassigned by the next
                    // Parse.
                    if (strdiv.Length < 4) return;

                    // ROI 종류(1 ~ 8)
                    switch (strdiv[2])
                    {
                        case "ROI1": eventCode += 0x00000100; break;
                        case "ROI2": eventCode += 0x00000200; break;
                        case "ROI3": eventCode += 0x00000300; break;
                        case "ROI4": eventCode += 0x00000400; break;
                        case "ROI5": eventCode += 0x00000500; break;
                        case "ROI6": eventCode += 0x00000600; break;
                        case "ROI7": eventCode += 0x00000700; break;
                        case "ROI8": eventCode += 0x00000800; break;
                        default: return;
                    }

                    // PGM, PVW 구분
                    switch (strdiv[3])
                    {
                        // Here [1] and [2] add 0x10 and 0x20, one nibble higher than in move and
                        // src, where they add 0x1 and 0x2.
                        case "[1]": eventCode += 0x00000010; break;
                        case "[2]": eventCode += 0x00000020; break;
                        default: return;
                    }
                    break;
                }

            // 조그 휠 회전
            case "move":
                {
                    // move needs five fields: direction in bits 8-11, speed in bits 4-7 and target
                    // in bits 0-3.
                    eventCode += 0x00002000;
                    if (strdiv.Length < 5) return;

                    // 조그 휠 종류
                    switch (strdiv[2])
                    {
                        case "Left": eventCode += 0x00000100; break;
                        case "Right": eventCode += 0x00000200; break;
                        case "Up": eventCode += 0x00000300; break;
                        case "Down": eventCode += 0x00000400; break;
                        case "Zoom In": eventCode += 0x00000500; break;
                        case "Zoom Out": eventCode += 0x00000600; break;
                        case "Center": eventCode += 0x00000700; break;
                        case "Full": eventCode += 0x00000800; break;
                        case "Stop": eventCode += 0x00000900; break;
                        default: return;
                    }

                    // 동작 속도
                    switch (strdiv[3])
                    {
                        // Fast, Mid and Slow add the same values as "16", "8" and "4", so each
                        // pair yields an identical event code.
                        case "Fast": eventCode += 0x00000010; break;
                        case "Mid": eventCode += 0x00000020; break;
                        case "Slow": eventCode += 0x00000030; break;

                        case "16": eventCode += 0x00000010; break;
                        case "15": eventCode += 0x00000040; break;
                        case "14": eventCode += 0x00000050; break;
                        case "13": eventCode += 0x00000060; break;
                        case "12": eventCode += 0x00000070; break;
                        case "11": eventCode += 0x00000080; break;
                        case "10": eventCode += 0x00000090; break;
                        case "9": eventCode += 0x000000A0; break;
                        case "8": eventCode += 0x00000020; break;
                        case "7": eventCode += 0x000000B0; break;
                        case "6": eventCode += 0x000000C0; break;
                        case "5": eventCode += 0x000000D0; break;
                        case "4": eventCode += 0x00000030; break;
                        case "3": eventCode += 0x000000E0; break;
                        case "2": eventCode += 0x000000F0; break;
                        // "1" adds 0x08 to the low nibble and leaves bits 4-7 at zero; with the
                        // target's 1 or 2 the low byte becomes 0x09 or 0x0A, which no other speed
                        // produces, since all of them set bits 4-7.
                        case "1": eventCode += 0x00000008; break;
                        default: return;
                    }

                    // PGM, PVW 구분
                    switch (strdiv[4])
                    {
                        case "[1]": eventCode += 0x00000001; break;
                        case "[2]": eventCode += 0x00000002; break;
                        default: return;
                    }
                    break;
                }

            // 스위치 작동
            case "src":
                {
                    // src needs four fields: source in bits 8-11 and target in bits 0-3, leaving
                    // bits 4-7 at zero.
                    eventCode += 0x00003000;
                    if (strdiv.Length < 4) return;

                    // 스위치 종류
                    switch (strdiv[2])
                    {
                        case "MAIN IN": eventCode += 0x00000100; break;
                        case "SUB IN": eventCode += 0x00000200; break;
                        case "STILL 1": eventCode += 0x00000300; break;
                        case "STILL 2": eventCode += 0x00000400; break;
                        case "STILL 3": eventCode += 0x00000500; break;
                        case "STILL 4": eventCode += 0x00000600; break;
                        case "Next": eventCode += 0x00000700; break;
                        case "Prev": eventCode += 0x00000800; break;
                        default: return;
                    }

                    // PGM, PVW 구분
                    switch (strdiv[3])
                    {
                        case "[1]": eventCode += 0x00000001; break;
                        case "[2]": eventCode += 0x00000002; break;
                        default: return;
                    }
                    break;
                }

            // 스위치 동작
            case "sw":
                {
                    // sw needs three fields and adds one value. Panel switches use bits 8-11
                    // (0x100 to 0xF00) and the type presets use the low byte (0x01 to 0x17), so
                    // the two ranges never overlap; fields after the third are ignored.
                    eventCode += 0x00004000;
                    if (strdiv.Length < 3) return;

                    // 스위치 종류
                    switch (strdiv[2])
                    {
                        case "[1]": eventCode += 0x00000100; break;
                        case "[2]": eventCode += 0x00000200; break;
                        case "MODE": eventCode += 0x00000300; break;
                        case "CUT": eventCode += 0x00000400; break;
                        case "MIX": eventCode += 0x00000500; break;
                        case "WIPE": eventCode += 0x00000600; break;
                        case "PinP": eventCode += 0x00000700; break;
                        case "SPLIT": eventCode += 0x00000800; break;
                        case "ALPHA": eventCode += 0x00000900; break;
                        case "ROI": eventCode += 0x00000A00; break;

                        case "Auto Off": eventCode += 0x00000B00; break;
                        case "Auto Input": eventCode += 0x00000C00; break;
                        case "Auto Still": eventCode += 0x00000D00; break;
                        case "Auto ROI": eventCode += 0x00000E00; break;
                        case "FTB": eventCode += 0x00000F00; break;

                        case "Cut Normal": eventCode += 0x00000001; break;
                        case "Cut Backup": eventCode += 0x00000002; break;
                        case "Mix Type": eventCode += 0x00000003; break;
                        case "FAM Type": eventCode += 0x00000004; break;
                        case "NAM Type": eventCode += 0x00000005; break;

                        case "Wipe LtoR": eventCode += 0x00000006; break;
                        case "Wipe RtoL": eventCode += 0x00000007; break;
                        case "Wipe TtoB": eventCode += 0x00000008; break;
                        case "Wipe BtoT": eventCode += 0x00000009; break;

                        case "PinP Type": eventCode += 0x0000000A; break;
                        case "PbyP Type": eventCode += 0x0000000B; break;

                        case "Split L/R": eventCode += 0x0000000C; break;
                        case "Split T/B": eventCode += 0x0000000D; break;
                        case "Split Norm": eventCode += 0x0000000E; break;
                        case "Split Rev": eventCode += 0x0000000F; break;

                        // Values 0x10 to 0x17 reach into bits 4-7 but stay below 0x100, clear of
                        // the switch range.
                        case "Key Black": eventCode += 0x00000010; break;
                        case "Key White": eventCode += 0x00000011; break;
                        case "Key Blue": eventCode += 0x00000012; break;
                        case "Key Green": eventCode += 0x00000013; break;

                        case "Mon M/E": eventCode += 0x00000014; break;
                        case "Mon [1]": eventCode += 0x00000015; break;
                        case "Mon [2]": eventCode += 0x00000016; break;
                        case "Mon PFM": eventCode += 0x00000017; break;
                        default: return;
                    }
                    break;
                }

            case "time":
                {
                    // time needs four fields: duration in bits 8-11 and target in bits 4-7.
                    eventCode += 0x00005000;
                    if (strdiv.Length < 4) return;

                    // 시간 설정
                    switch (strdiv[2])
                    {
                        case "0sec": eventCode += 0x00000100; break;
                        case "1sec": eventCode += 0x00000200; break;
                        case "2sec": eventCode += 0x00000300; break;
                        case "3sec": eventCode += 0x00000400; break;
                        case "4sec": eventCode += 0x00000500; break;
                        case "5sec": eventCode += 0x00000600; break;
                        // Inc and Dec take codes 7 and 8 inside the list, so 6sec to 10sec
                        // continue at 9 to D; the code is not seconds plus one past 5sec.
                        case "Inc 1sec": eventCode += 0x00000700; break;
                        case "Dec 1sec": eventCode += 0x00000800; break;
                        case "6sec": eventCode += 0x00000900; break;
                        case "7sec": eventCode += 0x00000A00; break;
                        case "8sec": eventCode += 0x00000B00; break;
                        case "9sec": eventCode += 0x00000C00; break;
                        case "10sec": eventCode += 0x00000D00; break;
                        default: return;
                    }

                    // 설정 대상
                    switch (strdiv[3])
                    {
                        case "ROI": eventCode += 0x00000010; break;
                        case "Transition": eventCode += 0x00000020; break;
                        case "Fade": eventCode += 0x00000030; break;
                        // An unknown target is counted as ROI instead of being rejected, so
                        // "KeyDown:time:3sec:Foo" and "KeyDown:time:3sec:ROI" give the same code.
                        default: eventCode += 0x00000010; break;
                    }
                    break;
                }

            case "save":
                {
                    // save needs no further fields, e.g. "KeyUp:save" gives 0x00026000; anything
                    // after it is ignored.
                    eventCode += 0x00006000;
                    break;
                }

            case "alt":
                {
                    // alt needs four fields: the switch in bits 8-11 and the state, 0 or 1, as
                    // 0x10 or 0x20 in bits 4-7.
                    eventCode += 0x00007000;
                    if (strdiv.Length < 4) return;

                    // 스위치 종류
                    switch (strdiv[2])
                    {
                        case "FTB": eventCode += 0x00000100; break;
                        case "ROI": eventCode += 0x00000200; break;
                        case "Backup": eventCode += 0x00000300; break;

                        case "Auto Input": eventCode += 0x00000400; break;
                        case "Auto Still": eventCode += 0x00000500; break;
                        case "Auto ROI": eventCode += 0x00000600; break;

                        case "Panel Lock": eventCode += 0x00000700; break;
                        default: return;
                    }

                    switch (strdiv[3])
                    {
                        // A state other than "0" or "1" drops the message.
                        case "0": eventCode += 0x00000010; break;
                        case "1": eventCode += 0x00000020; break;
                        default: return;
                    }
                    break;
                }

            case "rtime":
                {
                    // rtime adds (seconds + 1) × 0x40, placing 1 to 61 in bits 6-11; "0sec" is
                    // 0x40 and "60sec" is 61 × 0x40 = 0xF40.
                    eventCode += 0x00008000;
                    if (strdiv.Length < 4) return;

                    // 시간 설정
                    switch (strdiv[2])
                    {
                        case "0sec": eventCode += 0x00000040; break;
                        case "1sec": eventCode += 0x00000080; break;
                        case "2sec": eventCode += 0x000000C0; break;
                        case "3sec": eventCode += 0x00000100; break;
                        case "4sec": eventCode += 0x00000140; break;
                        case "5sec": eventCode += 0x00000180; break;
                        case "6sec": eventCode += 0x000001C0; break;
                        case "7sec": eventCode += 0x00000200; break;
                        case "8sec": eventCode += 0x00000240; break;
                        case "9sec": eventCode += 0x00000280; break;
                        case "10sec": eventCode += 0x000002C0; break;
                        case "11sec": eventCode += 0x00000300; break;
                        case "12sec": eventCode += 0x00000340; break;
                        case "13sec": eventCode += 0x00000380; break;
                        case "14sec": eventCode += 0x000003C0; break;
                        case "15sec": eventCode += 0x00000400; break;
                        case "16sec": eventCode += 0x00000440; break;
                        case "17sec": eventCode += 0x00000480; break;
                        case "18sec": eventCode += 0x000004C0; break;
                        case "19sec": eventCode += 0x00000500; break;
                        case "20sec": eventCode += 0x00000540; break;
                        case "21sec": eventCode += 0x00000580; break;
                        case "22sec": eventCode += 0x000005C0; break;
                        case "23sec": eventCode += 0x00000600; break;
                        case "24sec": eventCode += 0x00000640; break;
                        case "25sec": eventCode += 0x00000680; break;
                        case "26sec": eventCode += 0x000006C0; break;
                        case "27sec": eventCode += 0x00000700; break;
                        case "28sec": eventCode += 0x00000740; break;
                        case "29sec": eventCode += 0x00000780; break;
                        case "30sec": eventCode += 0x000007C0; break;
                        case "31sec": eventCode += 0x00000800; break;
                        case "32sec": eventCode += 0x00000840; break;
                        case "33sec": eventCode += 0x00000880; break;
                        case "34sec": eventCode += 0x000008C0; break;
                        case "35sec": eventCode += 0x00000900; break;
                        case "36sec": eventCode += 0x00000940; break;
                        case "37sec": eventCode += 0x00000980; break;
                        case "38sec": eventCode += 0x000009C0; break;
                        case "39sec": eventCode += 0x00000A00; break;
                        case "40sec": eventCode += 0x00000A40; break;
                        case "41sec": eventCode += 0x00000A80; break;
                        case "42sec": eventCode += 0x00000AC0; break;
                        case "43sec": eventCode += 0x00000B00; break;
                        case "44sec": eventCode += 0x00000B40; break;
                        case "45sec": eventCode += 0x00000B80; break;
                        case "46sec": eventCode += 0x00000BC0; break;
                        case "47sec": eventCode += 0x00000C00; break;
                        case "48sec": eventCode += 0x00000C40; break;
                        case "49sec": eventCode += 0x00000C80; break;
                        case "50sec": eventCode += 0x00000CC0; break;
                        case "51sec": eventCode += 0x00000D00; break;
                        case "52sec": eventCode += 0x00000D40; break;
                        case "53sec": eventCode += 0x00000D80; break;
                        case "54sec": eventCode += 0x00000DC0; break;
                        case "55sec": eventCode += 0x00000E00; break;
                        case "56sec": eventCode += 0x00000E40; break;
                        case "57sec": eventCode += 0x00000E80; break;
                        case "58sec": eventCode += 0x00000EC0; break;
                        case "59sec": eventCode += 0x00000F00; break;
                        case "60sec": eventCode += 0x00000F40; break;
                        default: return;
                    }

                    // The fraction adds tenths + 1, so 1 to 61 in bits 0-5; both parts stay below
                    // 64 and cannot overlap. "Touch:rtime:3sec:1.5sec" gives 0x30000 + 0x8000 +
                    // 0x100 + 0x10 = 0x00038110.
                    switch (strdiv[3])
                    {
                        case "0.0sec": eventCode += 0x00000001; break;
                        case "0.1sec": eventCode += 0x00000002; break;
                        case "0.2sec": eventCode += 0x00000003; break;
                        case "0.3sec": eventCode += 0x00000004; break;
                        case "0.4sec": eventCode += 0x00000005; break;
                        case "0.5sec": eventCode += 0x00000006; break;
                        case "0.6sec": eventCode += 0x00000007; break;
                        case "0.7sec": eventCode += 0x00000008; break;
                        case "0.8sec": eventCode += 0x00000009; break;
                        case "0.9sec": eventCode += 0x0000000A; break;
                        case "1.0sec": eventCode += 0x0000000B; break;
                        case "1.1sec": eventCode += 0x0000000C; break;
                        case "1.2sec": eventCode += 0x0000000D; break;
                        case "1.3sec": eventCode += 0x0000000E; break;
                        case "1.4sec": eventCode += 0x0000000F; break;
                        case "1.5sec": eventCode += 0x00000010; break;
                        case "1.6sec": eventCode += 0x00000011; break;
                        case "1.7sec": eventCode += 0x00000012; break;
                        case "1.8sec": eventCode += 0x00000013; break;
                        case "1.9sec": eventCode += 0x00000014; break;
                        case "2.0sec": eventCode += 0x00000015; break;
                        case "2.1sec": eventCode += 0x00000016; break;
                        case "2.2sec": eventCode += 0x00000017; break;
                        case "2.3sec": eventCode += 0x00000018; break;
                        case "2.4sec": eventCode += 0x00000019; break;
                        case "2.5sec": eventCode += 0x0000001A; break;
                        case "2.6sec": eventCode += 0x0000001B; break;
                        case "2.7sec": eventCode += 0x0000001C; break;
                        case "2.8sec": eventCode += 0x0000001D; break;
                        case "2.9sec": eventCode += 0x0000001E; break;
                        case "3.0sec": eventCode += 0x0000001F; break;
                        case "3.1sec": eventCode += 0x00000020; break;
                        case "3.2sec": eventCode += 0x00000021; break;
                        case "3.3sec": eventCode += 0x00000022; break;
                        case "3.4sec": eventCode += 0x00000023; break;
                        case "3.5sec": eventCode += 0x00000024; break;
                        case "3.6sec": eventCode += 0x00000025; break;
                        case "3.7sec": eventCode += 0x00000026; break;
                        case "3.8sec": eventCode += 0x00000027; break;
                        case "3.9sec": eventCode += 0x00000028; break;
                        case "4.0sec": eventCode += 0x00000029; break;
                        case "4.1sec": eventCode += 0x0000002A; break;
                        case "4.2sec": eventCode += 0x0000002B; break;
                        case "4.3sec": eventCode += 0x0000002C; break;
                        case "4.4sec": eventCode += 0x0000002D; break;
                        case "4.5sec": eventCode += 0x0000002E; break;
                        case "4.6sec": eventCode += 0x0000002F; break;
                        case "4.7sec": eventCode += 0x00000030; break;
                        case "4.8sec": eventCode += 0x00000031; break;
                        case "4.9sec": eventCode += 0x00000032; break;
                        case "5.0sec": eventCode += 0x00000033; break;
                        case "5.1sec": eventCode += 0x00000034; break;
                        case "5.2sec": eventCode += 0x00000035; break;
                        case "5.3sec": eventCode += 0x00000036; break;
                        case "5.4sec": eventCode += 0x00000037; break;
                        case "5.5sec": eventCode += 0x00000038; break;
                        case "5.6sec": eventCode += 0x00000039; break;
                        case "5.7sec": eventCode += 0x0000003A; break;
                        case "5.8sec": eventCode += 0x0000003B; break;
                        case "5.9sec": eventCode += 0x0000003C; break;
                        case "6.0sec": eventCode += 0x0000003D; break;
                        default: return;
                    }
                    break;
                }

            case "enc":
                {
                    int[] v;
                    // enc needs four integer fields after the group, so at least six parts; a
                    // non-integer field drops the message.
                    if (!TryParseFields(strdiv, 2, 4, out v)) return;
                    eventCode += 0x00009000;
                    // Each shifted value is added into eventCode; "KeyDown:enc:1:0:0:5" gives
                    // 0x10000 + 0x9000 + (1 << 9 = 0x200) + 5 = 0x00019205.
                    eventCode += v[0] << 9;     // Enable
                    // Keydown starts at bit 20, just above the kind nibble in bits 16-19.
                    eventCode += v[1] << 20;    // Keydown
                    eventCode += v[2] << 8;     // Sw Type
                    // Only the ID is masked to a byte, so an ID of -1 becomes 0xFF and 300 becomes
                    // 0x2C.
                    eventCode += v[3] & 0xff;   // ID
                    break;
                }

            case "pinp":
                {
                    int[] v;
                    // pinp needs ten integers, so at least twelve parts.
                    if (!TryParseFields(strdiv, 2, 10, out v)) return;
                    eventCode += 0x0000A000;
                    // The target goes into the low byte and INPUT into the top byte, leaving the
                    // kind and group nibbles between them untouched.
                    eventCode += v[0] & 0xff;               // PGM, PVW
                    // An INPUT of 128 or more sets bit 31, so eventCode becomes negative as an
                    // int.
                    eventCode += (v[1] & 0xff) << 24;       // INPUT
                    // eventData is assigned from the first byte, not added, and each later field
                    // takes the next 8-bit slot. Masking to 0xff keeps one field out of the next.
                    // Example: "Touch:pinp:1:2:100:0:50:0:10:20:0:0" gives eventCode 0x0203A001
                    // and eventData 0x0000140A00320064.
                    eventData = (ulong)(v[2] & 0xff);       // W
                    // A field above 255 keeps only its low 8 bits, e.g. 300 becomes 44.
                    eventData += (ulong)(v[3] & 0xff) << 8; // W
                    eventData += (ulong)(v[4] & 0xff) << 16;// H
                    eventData += (ulong)(v[5] & 0xff) << 24;// H
                    eventData += (ulong)(v[6] & 0xff) << 32;// X
                    eventData += (ulong)(v[7] & 0xff) << 40;// Y
                    eventData += (ulong)(v[8] & 0xff) << 48;// Invert
                    eventData += (ulong)(v[9] & 0xff) << 56;// IOR
                    break;
                }

            case "split":
                {
                    int[] v;
                    // split needs nine integers; same layout as pinp except byte 6 holds Type and
                    // byte 7 stays zero.
                    if (!TryParseFields(strdiv, 2, 9, out v)) return;
                    eventCode += 0x0000B000;
                    eventCode += v[0] & 0xff;               // PGM, PVW
                    eventCode += (v[1] & 0xff) << 24;       // INPUT
                    eventData = (ulong)(v[2] & 0xff);       // W
                    eventData += (ulong)(v[3] & 0xff) << 8; // W
                    eventData += (ulong)(v[4] & 0xff) << 16;// H
                    eventData += (ulong)(v[5] & 0xff) << 24;// H
                    eventData += (ulong)(v[6] & 0xff) << 32;// X
                    eventData += (ulong)(v[7] & 0xff) << 40;// Y
                    eventData += (ulong)(v[8] & 0xff) << 48;// Type
                    break;
                }

            case "alpha":
                {
                    int[] v;
                    // alpha needs five integers; eventData uses only bytes 0-2 and its upper bytes
                    // stay zero.
                    if (!TryParseFields(strdiv, 2, 5, out v)) return;
                    eventCode += 0x0000C000;
                    eventCode += v[0] & 0xff;               // PGM, PVW
                    eventCode += (v[1] & 0xff) << 24;       // INPUT
                    eventData = (ulong)(v[2] & 0xff);       // GD
                    eventData += (ulong)(v[3] & 0xff) << 8; // Luma
                    eventData += (ulong)(v[4] & 0xff) << 16;// Invert
                    break;
                }

            // An unknown group drops the datagram without raising the event.
            default:
                return;
        }

        // 이벤트 전달
        UdpRx(eventCode, eventData);
    }

    /// <summary>
    /// Parses count consecutive parts starting at index start as ints. Returns false if there are
    /// fewer than start + count parts or any of them fails to parse, e.g. start 2 and count 4 need
    /// at least six parts; extra trailing parts are ignored.
    /// </summary>
    private static bool TryParseFields(string[] parts, int start, int count, out int[] values)
    {
        // Allocated first because an out parameter must be assigned on every path; after a false
        // return it may be partly filled, and callers return without reading it.
        values = new int[count];
        if (parts.Length < start + count)
            return false;
        for (int i = 0; i < count; i++)
        {
            // int.TryParse accepts a leading sign and surrounding whitespace, so " -1" parses, and
            // callers mask most values to a byte.
            if (!int.TryParse(parts[start + i], out values[i]))
                return false;
        }
        return true;
    }

    /// <summary>
    /// Sends data as one datagram to loopback port 51515 through a new socket per call, independent
    /// of the receive socket and of whether StartRx is running.
    /// </summary>
    public void Send(byte[] data)
    {
        IPEndPoint remoteEndPoint = new IPEndPoint(IPAddress.Parse("127.0.0.1"), 51515);
        // UDP has no connection, so there is nothing to shut down: the socket is closed once SendTo
        // has returned or thrown.
        using (Socket sender = new Socket(SocketType.Dgram, ProtocolType.Udp))
        {
            // SendTo throws SocketException on failure, for example when data exceeds what one UDP
            // datagram can carry; the exception reaches the caller after the socket is disposed.
            sender.SendTo(data, remoteEndPoint);
        }
    }
}
