/*
 * Runs a device update from a chosen file: with the upper radio choice a .bin file goes through
 * the owning FormMain's FPGA methods, and with the lower one a USB bootloader connection is opened
 * after the owner's UpdateFW call and a .cyacd file is sent through BootLoad. Browsing or dropping
 * a file stores its folder in the owner's updateFilePath and fills the matching text box. Update
 * hands the work to bgWorker, whose DoWork picks the path by radio state and whose completion
 * handler reports the result and closes the dialog. Owner must be a FormMain, since every owner
 * call is a cast.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Security.Permissions;
using System.ComponentModel;

namespace PELDATO
{
    public partial class FormUpdate : Form
    {
        /// <summary>
        /// Set to the running BackgroundWorker at the start of bgWorker_DoWork; UpdateFpga reports
        /// progress through it, so that method only works when called from DoWork.
        /// </summary>
        public BackgroundWorker worker;
        public Int32 ans;
        private BootLoad m_bootLoad;   // USB-Boot ダウンロードライブラリインスタンス

        // 拡張子名
        readonly string strBinExtension = ".bin";
        /// <summary>
        /// Drag and drop accepts only names whose Path.GetExtension result equals these strings
        /// exactly; the comparison is ordinal, so an upper-case ".BIN" is rejected.
        /// </summary>
        readonly string strFwExtension = ".cyacd";

        // メインプログラムのヘッダ名文字列
        readonly string strBinVer = "000000000000";
        // ハードウェアバージョン文字列
        readonly string strFwVer = "000000";
        // FPGAファームウェアバージョン文字列
        readonly string strFpgaVer = "000000";

        // FPGA ファイル行格納
        byte[] byFPGAFile = new byte[1];

        // Cypress ? ファイル行格納
        byte[] byFwFile = new byte[1];

        // コンストラクタ
        public FormUpdate()
        {
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Adds one class style bit to the window creation parameters of the base Form;
        /// CreateParams is read when the handle is created, so the bit applies from the first
        /// display.
        /// </summary>
        protected override CreateParams CreateParams
        {
            [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ClassStyle |= 0x0200;
                return cp;
            }
        }

        // フォームコントロールDISPLAY
        private void formDispCtrl(bool enable)
        {
            // Toggles both file inputs and Cancel together; btnUpdate and the radio buttons are
            // left to the callers, which set btnUpdate separately.
            txtFilePath.Enabled = enable;
            btnFileSelect.Enabled = enable;
            txtFilePath2.Enabled = enable;
            btnFileSelect2.Enabled = enable;
            btnCancel.Enabled = enable;
        }

        // 各アップデート関数
        private bool UpdateFpga(string filePath)
        {
            // Three owner calls run in order and the first false aborts: prepare the FPGA update,
            // send the file data, then signal completion.
            if (!((FormMain)Owner).UpdateFPGA())
            {
                return false;
            }

            // 送信開始
            if (!((FormMain)Owner).SendFPGAData(filePath))
            {
                return false;
            }

            // 送信完了
            if (!((FormMain)Owner).SendFPGADataComplete(filePath))
            {
                return false;
            }
            // Runs on the worker thread; ReportProgress needs WorkerReportsProgress, set in the
            // designer, and raises ProgressChanged on the UI thread, where the title becomes "80%
            // complete" and the bar 80 of 0..100.
            worker.ReportProgress(80);
            System.Threading.Thread.Sleep(100);

            return true;
        }

        private bool UpdateFw(string filePath)
        {

            // The bootloader is searched for only after this owner call succeeds.
            if (!((FormMain)Owner).UpdateFW())
            {
                return false;
            }

            // ウェイト（アップデートのときはDeviceが認識されるまで時間がかかるため）
            System.Threading.Thread.Sleep(20000);

            UInt16 VendorId = 0;
            // IDs come from the first entries of the owner's string arrays, parsed as hex without
            // a prefix: "1A2B" gives 6699, while a "0x" prefix or non-hex text fails the update.
            if (!UInt16.TryParse(((FormMain)Owner).VENDOR_IDS[0], System.Globalization.NumberStyles.HexNumber, null, out VendorId))
            {
                return false;
            }

            UInt16 ProductId = 0;
            if (!UInt16.TryParse(((FormMain)Owner).PRODUCT_IDS_BOOT[0], System.Globalization.NumberStyles.HexNumber, null, out ProductId))
            {
                return false;
            }

            // The first BootLoad is built before the loop; each miss sleeps 1 s and counts, and
            // the eighth miss returns false, so at most eight instances are built and the worker
            // gives up about 28 s after UpdateFW.
            int retryCount = 0;

            // ブートローダーを作成
            m_bootLoad = new BootLoad(this, VendorId, ProductId);
            // ブートローダとの接続
            while (m_bootLoad.bConnectStatus == false)
            {
                // ブートローダのProductIdが完全にUSBで認識されていない可能性があるため
                // 待ち時間を設けている
                System.Threading.Thread.Sleep(1000);
                retryCount++;
                // 開始したときに時間が立ってしまった場合に無限ループにならないようにする
                if (retryCount >= 8)
                {
                    return false;
                }
                // ループのたびに作成しないと、OpenUSBがエラーになってしまう;
                m_bootLoad = new BootLoad(this, VendorId, ProductId);
            }
            // ブートローダ送信
            if (m_bootLoad.BootLoadProgram(filePath) != BootLoad.ERR_SUCCESS)
            {
                // Any code other than BootLoad.ERR_SUCCESS counts as failure; the code itself is
                // not passed on, so DoWork only sees false.
                return false;
            }

            return true;
        }

        // バイナリファイルの解析
        private bool binaryAnalysis(string filePath)
        {
            return true;
        }

        // 参照ボタンを押したときの挙動
        private void btnFileSelect_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            // ファイルダイアログ
            openFileDialog.FileName = "";
            // Opens in the folder last used by either browse button or a drop, since all of them
            // write the same owner field.
            openFileDialog.InitialDirectory = ((FormMain)Owner).updateFilePath;
            // The second filter entry still allows any file, so a browsed file is not limited to
            // .bin the way a dropped one is.
            openFileDialog.Filter = "bin file(*.bin)|*.bin|all files(*.*)|*.*";
            openFileDialog.FilterIndex = 1;
            openFileDialog.Title = "Select Update File";
            openFileDialog.RestoreDirectory = true;
            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;

            // ダイアログ表示
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // フォルダパス取得
                string FolderPath = Path.GetDirectoryName(openFileDialog.FileName);
                ((FormMain)Owner).updateFilePath = FolderPath;

                // バイナリファイルの解析
                if (binaryAnalysis(openFileDialog.FileName))
                {
                    // ボタン活性化
                    btnUpdate.Enabled = true;

                    // パス格納
                    txtFilePath.Text = openFileDialog.FileName;
                }
                else
                {
                    // ボタン活性化
                    btnUpdate.Enabled = false;

                    MessageBox.Show("Update File is invalid.", "Update File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        // 参照ボタンを押したときの挙動
        private void btnFileSelect2_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            // ファイルダイアログ
            openFileDialog.FileName = "";
            openFileDialog.InitialDirectory = ((FormMain)Owner).updateFilePath;
            // Unlike the .bin browse, no analysis step runs here: any existing file chosen enables
            // Update.
            openFileDialog.Filter = "cyacd file(*.cyacd)|*.cyacd|all files(*.*)|*.*";
            openFileDialog.FilterIndex = 1;
            openFileDialog.Title = "Select Update File";
            openFileDialog.RestoreDirectory = true;
            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;

            // ダイアログ表示
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // フォルダパス取得
                string FolderPath = Path.GetDirectoryName(openFileDialog.FileName);
                ((FormMain)Owner).updateFilePath = FolderPath;

                // ボタン活性化
                btnUpdate.Enabled = true;

                // パス格納
                txtFilePath2.Text = openFileDialog.FileName;
            }
        }

        // ドラックの入場をチェック
        private void txtFilePath_DragEnter(object sender, DragEventArgs e)
        {
            //コントロール内にドラッグされたとき実行される
            //ドラッグされたデータ形式を調べ、ファイルのときはコピーとする
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Shared by both text boxes; Copy only sets the cursor feedback, and each drop
                // handler then checks the extensions itself.
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        // ファイルドラッグアンドドロップ
        private void txtFilePath_DragDrop(object sender, DragEventArgs e)
        {
            //コントロール内にドロップされたとき実行される
            //ドロップされたすべてのファイル名を取得する
            string[] fileName = (string[])e.Data.GetData(DataFormats.FileDrop);
            // Takes the first dropped name ending in .bin; if none matches, Update is disabled and
            // an error shown even when an earlier valid path is still in the text box.
            foreach (string getFileName in fileName)
            {
                if (Path.GetExtension(getFileName) == strBinExtension)
                {
                    // フォルダパス取得
                    string FolderPath = Path.GetDirectoryName(getFileName);
                    ((FormMain)Owner).updateFilePath = FolderPath;

                    // ボタン活性化
                    btnUpdate.Enabled = true;

                    // ステータス表示切り替え
                    lblStatus.Text = "Update File is available.";

                    // パス格納
                    txtFilePath.Text = getFileName;
                    return;
                }
            }
            // ボタン不活性
            btnUpdate.Enabled = false;

            MessageBox.Show("Update File is invalid.", "Update File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }

        // ドラッグアンドドロップ時のイベント
        private void txtFilePath2_DragDrop(object sender, DragEventArgs e)
        {
            //コントロール内にドロップされたとき実行される
            //ドロップされたすべてのファイル名を取得する
            string[] fileName = (string[])e.Data.GetData(DataFormats.FileDrop);
            // Same rule as the .bin drop, with the .cyacd extension and the lower text box.
            foreach (string getFileName in fileName)
            {
                if (Path.GetExtension(getFileName) == strFwExtension)
                {
                    // フォルダパス取得
                    string FolderPath = Path.GetDirectoryName(getFileName);
                    ((FormMain)Owner).updateFilePath = FolderPath;

                    // ボタン活性化
                    btnUpdate.Enabled = true;

                    // ステータス表示切り替え
                    lblStatus.Text = "Update File is available.";

                    // パス格納
                    txtFilePath2.Text = getFileName;
                    return;
                }
            }
            // ボタン不活性
            btnUpdate.Enabled = false;

            MessageBox.Show("Update File is invalid.", "Update File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }

        // アップデート開始
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // Inputs are locked and the wait cursor is set for every open form before the worker
            // starts; RunWorkerCompleted restores them.
            btnUpdate.Enabled = false;
            formDispCtrl(false);
            System.Windows.Forms.Application.UseWaitCursor = true;
            Text = "Waiting...";

            bgWorker.RunWorkerAsync(100);
        }

        // チェック関数
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // スレッドに渡された引数はDoWorkEventArgsのArgumentプロパティから取り出す
            int value = (int)e.Argument;
            // Runs on a thread-pool thread with bgWorker as sender; the radio state chooses which
            // text box path is used.
            worker = (BackgroundWorker)sender;

            // 実行処理
            if (radioButton_Main.Checked)
            {
                // アップデート
                if (!UpdateFpga(txtFilePath.Text))
                {
                    // 戻り値設定
                    e.Result = "Update File Error";
                    return;
                }
            }
            else
            {
                // アップデート
                if (!UpdateFw(txtFilePath2.Text))
                {
                    // 戻り値設定
                    e.Result = "System Update Error";

                    return;
                }
            }
            // 戻り値設定
            e.Result = "Update successed.";
            // RunWorkerCompleted compares against this exact text to decide success, so the two
            // must stay identical.
            return;
        }

        // ポーリング関数
        private void bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread; setting progressBarUpdate.Value throws if the percentage
            // falls outside the 0..100 range set in FormUpdate_Load.
            Text = e.ProgressPercentage.ToString() + "% complete";
            progressBarUpdate.Value = e.ProgressPercentage;
        }

        // 終了処理
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception in the worker leaves no result: its message is shown instead.
            Text = (e.Error != null) ? e.Error.Message : e.Result.ToString();
            // Runs on the UI thread, so the one-second sleep on success below freezes the dialog
            // for that time.
            System.Windows.Forms.Application.UseWaitCursor = false;

            // 終了処理
            if(e.Error == null && e.Result.ToString() == "Update successed.")
            {
                // ターゲット側の電源再投入を待つ
                System.Threading.Thread.Sleep(1000);

                formDispCtrl(true);
                btnUpdate.Enabled = true;
                DialogResult = DialogResult.OK;

                Close();
            }
            else
            {
                // Reached on any exception from the worker or any result other than the success
                // text.
                MessageBox.Show("System update is failed.", "System Update Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                formDispCtrl(true);
                // Both branches end with DialogResult.OK, so a caller sees OK whether or not the
                // update worked; only the message box signals failure.
                DialogResult = DialogResult.OK;

                Close();
            }
        }

        // Radio Buttonが変更したときに呼ばれる
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Wired to both radio buttons, so a switch runs this twice, once for each button; both
            // runs read radioButton_Main and reach the same state, with Update following only the
            // selected side's text box.
            if (radioButton_Main.Checked)
            {
                groupBox_Main.Enabled = true;
                groupBox_Sub.Enabled = false;

                if (txtFilePath.Text != "")
                {
                    btnUpdate.Enabled = true;
                }
                else
                {
                    btnUpdate.Enabled = false;
                }
            }
            else
            {
                groupBox_Main.Enabled = false;
                groupBox_Sub.Enabled = true;

                if (txtFilePath2.Text != "")
                {
                    btnUpdate.Enabled = true;
                }
                else
                {
                    btnUpdate.Enabled = false;
                }
            }
        }

        // ロード時の初期表示
        private void FormUpdate_Load(object sender, EventArgs e)
        {
            formDispCtrl(true);

            // ファイルパスが入っていればボタンをEnable。空白ならDisenable。
            if (txtFilePath.Text != "" || txtFilePath2.Text != "")
            {
                btnUpdate.Enabled = true;
            }
            else
            {
                btnUpdate.Enabled = false;
            }

           this.Text = "Update";
            progressBarUpdate.Minimum = 0;
            progressBarUpdate.Maximum = 100;
            progressBarUpdate.Value = 0;

            // Checking radioButton_Main raises CheckedChanged when it was unchecked, which resets
            // btnUpdate from the upper text box alone, overriding the either-box check above.
            radioButton_Main.Checked = true;
            groupBox_Main.Enabled = true;
            groupBox_Sub.Enabled = false;
        }
    }
}
