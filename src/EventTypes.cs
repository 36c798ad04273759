/// <summary>
/// Event code fields that WebSock.Parse adds up. The values are the ones Udp.Parse writes as
/// literals for the same words.
/// </summary>
enum t_Sw
{
    Call = 0x1000,
    Move = 0x2000,
    Src = 0x3000,
    Sw = 0x4000,
    Time = 0x5000,
    Save = 0x6000,
    allBits = 0xF000
}

enum t_Call
{
    ROI1 = 0x100,
    ROI2 = 0x200,
    ROI3 = 0x300,
    ROI4 = 0x400,
    ROI5 = 0x500,
    ROI6 = 0x600,
    ROI7 = 0x700,
    ROI8 = 0x800
}

enum t_Time
{
    T1 = 0x10,
    T2 = 0x20,
    T3 = 0x30
}

enum t_Move
{
    Left = 0x100,
    Right = 0x200,
    Up = 0x300,
    Down = 0x400,
    ZoomIn = 0x500,
    ZoomOut = 0x600,
    Center = 0x700,
    Full = 0x800
}

enum t_Src
{
    MainIn = 0x100,
    SubIn = 0x200,
    Still1 = 0x300,
    Still2 = 0x400,
    Still3 = 0x500,
    Still4 = 0x600,
    Inc = 0x700,
    Dec = 0x800
}

enum t_Swx
{
    SW1 = 0x100,
    SW2 = 0x200,
    Mode = 0x300
}

delegate void UdpEventHandler(int eventCode, ulong eventData);

delegate void WebSockEventHandler(int eventCode);
