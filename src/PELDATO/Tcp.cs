/*
 * Wraps one TCP connection on port 23 for line-based text commands: Open returns an error message
 * or an empty string, ExecCommand sends a line and collects the reply, and the two parsers split a
 * command:values reply. Open must succeed before ExecCommand.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace PELDATO
{
    class Tcp
    {
        private const int portNum = 23;
        private TcpClient tcp0;
        private NetworkStream ns0;
        private Encoding enc;

        public Tcp()
        {
            enc = System.Text.Encoding.UTF8;
        }

        public string Open(string ipAddrStr)
        {
            string s = "";

            try
            {
                // An empty address skips connecting and returns "" just like a success, leaving
                // ns0 unset.
                if (ipAddrStr != "")
                {
                    tcp0 = new TcpClient(ipAddrStr, portNum);
                    ns0 = tcp0.GetStream();
                    // 10 s timeouts; in ExecCommand a read timeout ends the reply.
                    ns0.ReadTimeout = 10000;
                    ns0.WriteTimeout = 10000;
                }
            }
            catch (Exception e)
            {
                s = e.Message;
            }

            return s;
        }

        public void Close()
        {
            if (tcp0 != null)
            {
                tcp0.Close();
            }
        }

        /// <summary>
        /// Requires a successful Open. Sends the command in UTF-8 with CRLF. Reads until the peer
        /// closes or a read times out, or until no data is waiting and the last chunk ends in a
        /// newline.
        /// </summary>
        public string ExecCommand(string sndCmd)
        {
            MemoryStream ms;
            // コマンド送信

            byte[] sbuffer = enc.GetBytes(sndCmd + "\r\n");

            ns0.Write(sbuffer, 0, sbuffer.Length);

            // result受信
            ms = new MemoryStream();
            byte[] rbuffer = new byte[256];
            int read = 0;

            // Keeps reading 256-byte chunks while more data is waiting or the last chunk did not
            // end in '\n'; a single 9-byte chunk "M:1.0,2\r\n" with nothing waiting stops after
            // one read.
            do
            {
                try
                {
                    read = ns0.Read(rbuffer,
                                    0, rbuffer.Length);
                }
                catch (IOException)
                {
                    // タイムアウトは受信終了とする
                    read = 0;
                }
                if (read == 0)
                    break;
                // 受信したデータを蓄積する
                ms.Write(rbuffer, 0, read);
            } while (ns0.DataAvailable || rbuffer[read - 1] != '\n');
            // 受信したデータを文字列に変換
            string answer_data_string = enc.GetString(ms.GetBuffer(), 0, (int)ms.Length);
            ms.Close();

            return answer_data_string;
        }

        // 受信した文字列から欲しい部分だけ抜き取りして返す
        public string getStringFromRcvMsg(string rcvMsg)
        {
            string sendStr;

            // Returns the text between the first and second ':', so "MEAS:1.23" gives "1.23"; a
            // non-empty reply without ':' throws IndexOutOfRangeException.
            if (rcvMsg == "")
            {
                sendStr = "";
            }
            else
            {
                // コマンドと測定データを分離
                sendStr = rcvMsg.Split(':')[1];
            }
            return sendStr;
        }

        // 受信した文字列から欲しい部分だけ抜き取って配列にして返す
        public string[] getStringsFromRcvMsg(string rcvMsg)
        {
             if (rcvMsg == "")  // Engineerの場合に対応
             {
                // With this placeholder an empty reply yields the three strings "x.xx", "y.yy" and
                // "z.zz".
                rcvMsg = "xxx:x.xx,y.yy,z.zz";      
             }
            // コマンドと測定データを分離
            string recivetext = rcvMsg.Split(':')[1];
            // カンマで区切って配列にする
            return recivetext.Split(',');
        }
    }
}
