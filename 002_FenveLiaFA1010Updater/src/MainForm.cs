/*
 * Sends a program or FPGA image to a unit over TCP, waits for the unit to finish writing, and can
 * then reboot it. The checked target radio chooses both the port and programType.
 * UpdateButtonClick checks the file and then starts UpdateProcess on a worker thread.
 * UpdateProcess builds the payload for that port, announces it with "UPD n:", sends it in
 * acknowledged "TXD size:" chunks, and polls "POL:" until the unit reports "Stanby". Every control
 * change from the worker goes through Invoke, and canFormMove blocks window moves while the wait
 * dialog is open. Option types come from plugin DLLs that the constructor loads into
 * comboOptionType.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using FenveLia.FA1010.Updater.Parser;
using FenveLia.IncamProp.FA95Updater;

namespace FenveLia.FA1010.Updater {
	public partial class MainForm : Form {
		#region Constant
		const uint AIS_MAGIC = 0x41504954;
		/// <summary>
		/// Handed to PofParser as its Offset only on the port 60001 path; the option path at 60002
		/// parses the POF without it.
		/// </summary>
		const int POF_OFFSET = 0x02000000;
		/// <summary>
		/// Milliseconds for each WaitRecieve call inside Restart's acknowledgement loop; the loop
		/// as a whole is bounded by ONE_MINUTS_MS.
		/// </summary>
		const int TIMEOUT = 30;
		/// <summary>
		/// Largest chunk per "TXD" command. A 40000-byte image goes out as 16384, 16384 and 7232
		/// bytes.
		/// </summary>
		const int SEND_SIZE = 16 * 1024;
		const int ONE_MINUTS_MS = 60 * 1000;
		const int WM_SYSCOMMAND = 0x0112;
		const int SC_MOVE = 0xF010;
		#endregion
		#region Valeiable
		/// <summary>
		/// Holds the connection that UpdateProcess opens; its finally block closes it.
		/// </summary>
		Socket socket;
		/// <summary>
		/// Set by the radio handlers. It decides the browse filter, the extension check and the POF
		/// handling at 60002, and NO_TARGET keeps the file controls disabled.
		/// </summary>
		TargetType programType;
		/// <summary>
		/// プロパティ
		/// </summary>
		System.Net.IPEndPoint IPEndPoint {
			// Port by checked radio index: 0→60000, 1→60001, 2 or 3→60010, 4 to 7→60002.
			// UpdateProcess switches on this port to build the payload, so the two must stay in
			// step.
			get {
				IPAddress address = IPAddress.None;
				int port = 0;
				if(IPAddress.TryParse(txtAddress.Text, out address)) {
					// With no radio checked the index is -1, no case matches, and the port stays
					// 0.
					var index = Array.FindIndex(radioTarget, element => element.Checked);
					switch(index) {
						case 0: port = 60000; break;
						case 1: port = 60001; break;
						case 2:
						case 3:
							port = 60010; break;
						case 4:
						case 5:
						case 6:
						case 7:
							port = 60002; break;
					}
				}
				return new IPEndPoint(address, port);
			}
		}

		/// <summary>
		/// Cleared while the WaitDialog is shown; WndProc then swallows move commands.
		/// </summary>
		bool canFormMove = true;
		#endregion
		#region Flug
		//--> Flug <--
		/// <summary>
		/// ターゲットRadioボタン
		/// </summary>
		RadioButton[] radioTarget = new RadioButton[8];
		#endregion
		/// <summary>
		/// 書き込み完了待ちの最大時間
		/// </summary>
		readonly TimeSpan WaitTime = new TimeSpan(2, 0, 0);
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MainForm() {
			InitializeComponent();
			// This order fixes the indexes that IPEndPoint, FilenameCheck, UpdateButtonClick,
			// RadioTargetCheckedChanged and the saved Target setting use. The option slot is taken
			// as index minus 4, so reordering breaks all of them.
			radioTarget[0] = radioMuSoft;
			radioTarget[1] = radioMuFpga;
			radioTarget[2] = radioRemote;
			radioTarget[3] = radioDccRemote;
			radioTarget[4] = radioOptionA;
			radioTarget[5] = radioOptionB;
			radioTarget[6] = radioOptionC;
			radioTarget[7] = radioOptionD;

			foreach(var radio in radioTarget) {
				// One shared handler for all eight radios; it fires both for the radio that gets
				// unchecked and for the one that gets checked.
				radio.CheckedChanged += new EventHandler(RadioTargetCheckedChanged);
			}
			#region Add DoubleBuffer property
			//
			// 注記) TableLayoutPanelをDoubleBuffered=trueにすると打ち消し線でDisableにしたりできなくなる
			//       当面の対応として、インスタンス化された際に、DoubleBufferedプロパティにアクセスできないので
			//       Reflectionを用いてプロパティを操作するようにした。
			//
			var tableType = typeof(TableLayoutPanel);
			var doubleBufferProp = tableType.GetProperty("DoubleBuffered", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			doubleBufferProp.SetValue(tblOptionSlot, true, null);
			#endregion
			// Filling the combo here, before Load, means the radio check in MainFormLoad already
			// finds the option types when ResetOptionControls selects the first one.
			LoadPlugin();
		}
		/// <summary>
		/// WindowsMessage
		/// </summary>
		/// <param name="m">ウィンドウメッセージ</param>
		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
		protected override void WndProc(ref Message m) {
			if(m.Msg == WM_SYSCOMMAND) {
				// The low four bits of WParam are used by the system, so they are masked off
				// before comparing with SC_MOVE.
				if(((int)m.WParam & 0xfff0) == SC_MOVE) {
					if(!canFormMove) {
						// Returning without calling base.WndProc drops the move, so the window
						// cannot be dragged.
						m.Result = IntPtr.Zero;
						return;
					}
				}
			}
			base.WndProc(ref m);
		}
		#region イベントハンドラ
		/// <summary>
		/// フォームロード時の処理
		/// </summary>
		void MainFormLoad(object sender, EventArgs e) {
			// IP取得
			radioTarget[Properties.Settings.Default.Target].Checked = true;
			// The radio is checked first, so RadioTargetCheckedChanged has set programType and the
			// option controls before the address is filled in.
			txtAddress.Text = Properties.Settings.Default.LastAddress;
			lblStatus.Text = "Ready";
			// Version
			this.Text = Utility.AssemblyTitle;
			System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
			Version assemblyVersion = assembly.GetName().Version;
			// ToString(3) keeps major.minor.build, e.g. "Version : 1.2.3".
			lblVersion.Text = "Version : " + assemblyVersion.ToString(3);

		}
		/// <summary>
		/// フォームクローズ時の処理
		/// </summary>
		void MainFormClosing(object sender, FormClosingEventArgs e) {
			// Index of the checked radio, read back by MainFormLoad on the next start.
			Properties.Settings.Default.Target = Array.FindIndex(radioTarget, item => item.Checked);
			Properties.Settings.Default.Save();
		}
		/// <summary>
		/// ファイルブラウザーボタンクリック時の処理
		/// </summary>
		void BrowseButtonClick(object sender, EventArgs e) {
			// Only FA95_USER and FA95_FPGA open the dialog; any other type, including NO_TARGET
			// and FA95_GI, returns without showing it.
			switch(programType) {
				case TargetType.FA95_USER:		// Application
					// A dialog filter is a list of "text|pattern" pairs, so the appended
					// AllFilesFilter resource has to begin with a "|" separator.
					dlgOpen.Filter = "Application Image Script File(*.ais)|*.ais" + Properties.Resources.AllFilesFilter;
					dlgOpen.DefaultExt = "ais";
					break;
				case TargetType.FA95_FPGA:		// FPGA
					dlgOpen.Filter = "Programmer Object File(*.pof)|*.pof" + Properties.Resources.AllFilesFilter;
					dlgOpen.DefaultExt = "pof";
					break;
				default:
					return;
			}
			if(dlgOpen.ShowDialog() == DialogResult.OK) {
				txtFile.Text = dlgOpen.FileName;
			}
		}
		/// <summary>
		/// アップデートボタンクリック時の処理
		/// </summary>
		void UpdateButtonClick(object sender, EventArgs e) {
			#region バリデーションチェック
			// Checks run in order: the file exists, the name prefix, then the extension. Each
			// failure shows a message and returns before any network work.
			string filename = txtFile.Text;
			if(!File.Exists(filename)) {
				ShowMessage(Messages.FileNotExistError);
				return;
			}
			var index = Array.FindIndex(radioTarget, item => item.Checked);
			if(FilenameCheck(index, filename) == false) {
				var message = "";
				switch(index) {
					case 0:
					case 1:
						message = "FA1010_";
						break;
					case 2:
						message = "FA10RU_";
						break;
					case 3:
						message = "FA10DCCRU_";
						break;
					case 4:
					case 5:
					case 6:
					case 7:
						// For option targets the expected prefix comes from the selected plugin,
						// the same value FilenameCheck tests.
						var optionInfomation = comboOptionType.SelectedItem as IOptionInformation;
						message = optionInfomation.FilePrefix + "_";
						break;
				}
				MessageBox.Show(Properties.Resources.FileNameNotMatch_1 + message + Properties.Resources.FileNameNotMatch_2);
				return;
			}
			// For a programType other than FA95_FPGA or FA95_USER, ExtentionCheck returns false
			// and this branch returns without a message.
			if(ExtentionCheck(filename) == false) {
				if(programType == TargetType.FA95_FPGA) {
					ShowMessage(Properties.Resources.ExtentionNotMatch_POF);
				} else if(programType == TargetType.FA95_USER) {
					ShowMessage(Properties.Resources.ExtentionNotMatch_AIS);
				}
				return;
			}
			#endregion
			// The endpoint is read here on the UI thread, because its getter reads txtAddress and
			// the radios.
			System.Net.IPEndPoint endpoint = IPEndPoint;
			var threadAction = new Thread(() => UpdateProcess(txtFile.Text, endpoint, programType));
			// Controls are disabled before the worker starts; UpdateProcess's finally block
			// enables them again.
			SetControlEnable(false);
			threadAction.IsBackground = true;
			// Must be set before Start. The worker shows message boxes and creates a WaitDialog.
			threadAction.TrySetApartmentState(ApartmentState.STA);
			threadAction.Start();
		}
		/// <summary>
		/// 再起動ボタンクリック時の処理
		/// </summary>
		void RestartButtonClick(object sender, EventArgs e) {
			SetControlEnable(false);
			var action = new Thread(
				() => {
					// Socket作成
					Socket socket = CreateSocket();
					try {
						// 接続
						socket.Connect(IPEndPoint);
						// 再起動
						Restart(socket);
					}
					catch(SocketException ex) {
						// Only SocketException is caught here, and only its stack trace is shown.
						ShowMessage(ex.StackTrace);
					}
					finally {
						socket.Close();
						// This runs on the worker thread, so re-enabling the controls goes through
						// Invoke.
						this.Invoke((MethodInvoker)(() => SetControlEnable(true)));
					}
				}
			);
			action.Start();
		}
		/// <summary>
		/// プログラムのタイプ交換処
		/// </summary>
		void OptionTypeSelectedIndexChanged(object sender, EventArgs e) {
			// AutoSize is off while radios are hidden and shown, then turned back on so the panel
			// fits the visible radios once.
			tblOptionSlot.AutoSize = false;
			radioOptionFpga.Visible = false;
			radioOptionFpga.Checked = false;
			radioOptionSoft.Visible = false;
			radioOptionSoft.Checked = false;
			// Enabled is false while groupOption is disabled. So when ResetOptionControls runs for
			// an MU or remote target, the programType that RadioTargetCheckedChanged just set
			// survives.
			if(comboOptionType.Enabled == true) {
				programType = TargetType.NO_TARGET;
				SetFileControlsEnable(false);
			}
			if(comboOptionType.SelectedIndex != -1) {
				var information = comboOptionType.SelectedItem as IOptionInformation;
				// FA95_GI also shows the soft radio, but choosing that radio sets FA95_USER.
				foreach(var i in information.Targets) {
					switch(i) {
						case TargetType.FA95_FPGA:
							radioOptionFpga.Visible = true;
							break;
						case TargetType.FA95_USER:
						case TargetType.FA95_GI:
							radioOptionSoft.Visible = true;
							break;
					}
				}
			}
			tblOptionSlot.AutoSize = true;
		}
		void OptionSoftCheckedChanged(object sender, EventArgs e) {
			var radio = sender as RadioButton;
			if(radio != null) {
				// Unchecking a radio also raises this event, so only a visible, enabled radio that
				// is now checked changes programType.
				if(radio.Enabled == true && radio.Visible == true && radio.Checked == true) {
					if(comboOptionType.SelectedIndex != -1) {
						programType = TargetType.FA95_USER;
						SetFileControlsEnable(true);
					} else {
						// With no option type selected, the choice is taken back.
						radio.Checked = false;
					}
				}
			}
		}
		void OptionFpgaCheckedChanged(object sender, EventArgs e) {
			var radio = sender as RadioButton;
			if(radio != null) {
				if(radio.Enabled == true && radio.Visible == true && radio.Checked == true) {
					if(comboOptionType.SelectedIndex != -1) {
						programType = TargetType.FA95_FPGA;
						SetFileControlsEnable(true);
					} else {
						radio.Checked = false;
					}
				}
			}
		}

		void RadioTargetCheckedChanged(object sender, EventArgs e) {
			var radio = sender as RadioButton;
			// The checked radio is looked up by index rather than taken from sender; sender only
			// tells whether this call is for the newly checked radio.
			int index = Array.FindIndex(radioTarget, item => item.Checked);

			if((index != -1) && (radio != null) && (radio.Checked)) {
				switch(index) {
					case 0:
						groupOption.Enabled = false;
						programType = TargetType.FA95_USER;
						break;
					case 1:
						groupOption.Enabled = false;
						programType = TargetType.FA95_FPGA;
						break;
					case 2:
						groupOption.Enabled = false;
						programType = TargetType.FA95_USER;
						break;
					case 3:
						groupOption.Enabled = false;
						programType = TargetType.FA95_USER;
						break;
					case 4:
					case 5:
					case 6:
					case 7:
						groupOption.Enabled = true;
						programType = TargetType.NO_TARGET;
						break;
					default:
						groupOption.Enabled = false;
						programType = TargetType.NO_TARGET;
						break;
				}
				// Runs after programType is set. For option targets the file controls then stay
				// disabled until a soft or FPGA radio is chosen.
				ResetOptionControls();
				SetFileControlsEnable(programType != TargetType.NO_TARGET);
			}
		}
		#endregion
		/// <summary>
		/// 入力ファイルバリテーションチェック
		/// </summary>
		/// <param name="state">ターゲットのインデックス</param>
		/// <param name="filepath">ファイルパス</param>
		/// <returns>ファイル名が一致すればtrue</returns>
		bool FilenameCheck(int state, string filepath) {
			// Only the file name, without its folder, is compared, case-insensitively through
			// ToUpper.
			string filename = Path.GetFileName(filepath);
			// Fixed prefixes are uppercase, and a plugin FilePrefix is compared as given.
			// "fa1010_main.ais" becomes "FA1010_MAIN.AIS" and passes for index 0 or 1.
			filename = filename.ToUpper();
			switch(state) {
				case 0:
				case 1:
					return filename.StartsWith("FA1010_");
				case 2:
					return filename.StartsWith("FA10RU_");
				case 3:
					return filename.StartsWith("FA10DCCRU_");
				case 4:
				case 5:
				case 6:
				case 7:
					var optionInfomation = comboOptionType.SelectedItem as IOptionInformation;
					return filename.StartsWith(optionInfomation.FilePrefix + "_");
			}
			return false;
		}
		/// <summary>
		/// 入力ファイルバリテーションチェック
		/// </summary>
		/// <param name="filepath">ファイルパス</param>
		/// <returns>拡張子が一致すればtrue</returns>
		bool ExtentionCheck(string filepath) {
			// Text after the last dot; with no dot, LastIndexOf gives -1 and the whole path is
			// used. "C:\x\FA1010_A.pof" gives "pof", compared ignoring case.
			var ext = filepath.Substring(filepath.LastIndexOf('.') + 1);
			int result = 1;
			if(programType == TargetType.FA95_FPGA)
				result = string.Compare(ext, "POF", true);
			else if(programType == TargetType.FA95_USER)
				result = string.Compare(ext, "AIS", true);
			else
				result = 1;

			// result stays 1 for any other programType, so the check fails.
			switch(result) {
				case 0: return true;
				default: return false;
			}
		}
		/// <summary>
		/// アップデート処理
		/// </summary>
		/// <param name="filename">送信するファイル</param>
		/// <param name="endpoint">送信先</param>
		/// <param name="target">プログラムのタイプ</param>
		void UpdateProcess(string filename, System.Net.IPEndPoint endpoint, TargetType target) {
			#region Data
			byte[] data = null;
			#endregion
			socket = CreateSocket();

			Properties.Settings.Default.Target = Array.FindIndex(radioTarget, item => item.Checked);

			try {
				// Cases match the ports produced by the IPEndPoint getter.
				switch(endpoint.Port) {
					case 60000:			// Program送信
						using(var fs = new FileStream(filename, FileMode.Open, FileAccess.Read)) {
							data = new byte[fs.Length];
							fs.Read(data, 0, data.Length);
							fs.Close();
						}
						break;
					case 60010:
						using(var fs = new FileStream(filename, FileMode.Open, FileAccess.Read)) {
							// Skips the file's first four bytes. A file shorter than four bytes
							// gives a negative size, which throws and is handled by the catch
							// below.
							data = new byte[fs.Length - 4];
							fs.Seek(4, SeekOrigin.Begin);
							fs.Read(data, 0, data.Length);
							fs.Close();
						}
						break;
					case 60001:				// FPGA送信
						var image = new PofParser(filename) { Offset = POF_OFFSET };
						data = image.Data;
						break;
					case 60002: {
							// 追加ヘッダバイナリの回避(Option)
							List<Byte> temp = new List<byte>();
							// Runs on the UI thread because it reads the radios and the combo box.
							Invoke(
								new MethodInvoker(() => {
									// The search starts at index 4, so less 4 it is the option slot 0
									// to 3; with no option radio checked it falls back to slot 0.
									var slot = Array.FindIndex(radioTarget, 4, element => element.Checked);
									if(slot != -1) slot = slot - 4;
									else slot = 0;
									// The header is always built with FA95_FPGA. When target is
									// not FPGA, only this header is sent.
									temp.AddRange(SubFxn.CreateHeader(slot, (comboOptionType.SelectedItem as IOptionInformation).MagicNumber, TargetType.FA95_FPGA));
								})
							);
							// 追加したヘッダバイナリの送信
							if(target == TargetType.FA95_FPGA) {
								var fpga = new PofParser(filename);
								temp.AddRange(fpga.Data);
							}
							data = temp.ToArray();
							break;
						}
				}
				#region Socket通信
				// Connects only after the payload is built, so file errors are reported without
				// opening a connection.
				socket.Connect(endpoint);
				// Changed in memory only; MainFormClosing's Save writes it.
				Properties.Settings.Default.LastAddress = endpoint.Address.ToString();
				// プログラムデータ送信
				SendProgramData(socket, data);

				this.Invoke((MethodInvoker)(() => {
					lblStatus.Text = "Writing";
				}));
				Thread.Sleep(100);
				// ポーリング
				bool? result = null;
				// Dialog表示
				var dlg = new WaitDialog();
				this.Invoke(new MethodInvoker(
					() => {
						AddOwnedForm(dlg);
						this.canFormMove = false;
						dlg.Show(this);
					}
				));
				Thread.Sleep(100);
				var sw = Stopwatch.StartNew();
				// null (no reply) and false ("Execute") keep polling until "Stanby" or until
				// WaitTime of two hours. One Polling call can block for up to a minute.
				while(result != true && (WaitTime > sw.Elapsed)) {
					result = Polling(socket);
					Thread.Sleep(100);
				}
				sw.Stop();
				this.Invoke(new MethodInvoker(
					() => {
						RemoveOwnedForm(dlg);
						this.canFormMove = true;
						dlg.Close();
					}
				));
				if(checkReboot.Checked == true) {
					if(MessageBox.Show(Properties.Resources.RestartConfirm, Utility.AssemblyTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						Restart(socket);
				} else {
					// The stopwatch starts after the dialog opens. If the first poll already
					// answers "Stanby" within about 100 ms, this counts as an update that finished
					// too fast.
					if(sw.ElapsedMilliseconds < 1000) {
						MessageBox.Show(Properties.Resources.UpdateTimeError);
					} else {
						ShowMessage(Properties.Resources.UpdateComplete);
					}
				}
			}
			catch(Exception ex) {
				// Any failure in building, sending or polling ends up here; finally still closes
				// the socket and restores the UI.
				Program.Logger.Warn(ex.Message);
				ShowMessage(ex.Message, MessageBoxIcon.Error);
			}
			finally {
				if(socket != null) {
					socket.Close();
				}
				if(this != null) {
					// Skips Invoke while the form is being disposed.
					if(!this.Disposing) {
						this.Invoke((MethodInvoker)(() => {
							SetControlEnable(true);
							lblStatus.Text = "Ready";
							prgProg.Value = 0;
						}));
					}
				}
				this.canFormMove = true;
			}
			#endregion
		}
		/// <summary>
		/// Control Enable 設定
		/// </summary>
		/// <param name="enable">有効にするときtrue</param>
		void SetControlEnable(bool enable) {
			btnUpdate.Enabled = enable;
			btnBrowse.Enabled = enable;
			btnRestart.Enabled = enable;
			txtAddress.Enabled = enable;
			txtFile.Enabled = enable;
			groupTarget.Enabled = enable;
		}
		/// <summary>
		/// Socket WaitReceive処理
		/// </summary>
		/// <param name="socket">対象のSocket</param>
		/// <param name="timeout">タイムアウト(ms)</param>
		int WaitRecieve(Socket socket, int timeout) {
			var check = new List<Socket> { socket };
			var error = new List<Socket> { socket };

			Thread.Sleep(10);

			// Select takes microseconds, so timeout is in milliseconds here; on return the lists
			// keep only ready sockets, which is why their count is checked.
			Socket.Select(check, null, error, timeout * 1000);
			// Readable with Available 0, as after the peer closes, returns 0, which callers treat
			// as no reply.
			if(1 == check.Count) {
				return socket.Available;
			} else if(1 == error.Count) {
				return (-1);
			}
			else {
				return (0);
			}
		}
		/// <summary>
		/// Socket送信制御
		/// </summary>
		/// <param name="socket">送信先のSocket</param>
		/// <param name="data">送信データ</param>
		/// <param name="start">送信開始位置</param>
		/// <returns>送信したバイト数</returns>
		int SendData(Socket socket, byte[] data, int start) {
			// Header then payload, e.g. "TXD 16384:" followed by 16384 bytes from start.
			var size = Math.Min((data.Length - start), SEND_SIZE);
			string head = "TXD " + size.ToString() + ":";

			byte[] headerBuffer = Encoding.ASCII.GetBytes(head);

			var sent = socket.Send(headerBuffer);
			if(sent == headerBuffer.Length) {
				sent = socket.Send(data, start, size, SocketFlags.None);
			} else {
				// If the header was sent only in part, no data is sent, but the reply is still
				// awaited.
				sent = 0;
			}
			// Each chunk must be answered within a minute. The reply is read and discarded; only
			// its arrival counts.
			int avail = WaitRecieve(socket, ONE_MINUTS_MS);
			if(avail <= 0) {
				socket.Close();
				sent = (-1);
			} else {
				byte[] buff = new byte[avail];
				socket.Receive(buff);
			}
			return (sent);
		}
		/// <summary>
		/// メッセージ表示
		/// </summary>
		/// <param name="message">表示するメッセージ</param>
		void ShowMessage(string message) {
			ShowMessage(message, MessageBoxIcon.None);
		}
		/// <summary>
		/// メッセージ表示
		/// </summary>
		/// <param name="message">表示するメッセージ</param>
		/// <param name="icon">表示するアイコン</param>
		void ShowMessage(string message, MessageBoxIcon icon) {
			MessageBox.Show(message, Utility.AssemblyTitle, MessageBoxButtons.OK, icon);
		}
		/// <summary>
		/// ポーリング
		/// </summary>
		/// <param name="socket">対象のSocket</param>
		/// <returns>Stanbyならtrue、Executeならfalse、応答なしはnull</returns>
		bool? Polling(Socket socket) {
			int buffsize;
			bool? execute = null;

			// The reply is split on whitespace, and the first "Stanby" or "Execute" in it decides
			// the result. "Execute Stanby" gives false.
			socket.Send(Encoding.ASCII.GetBytes("POL:"));
			buffsize = WaitRecieve(socket, ONE_MINUTS_MS);
			if(0 < buffsize) {
				byte[] buff = new byte[buffsize];
				string[] words = new string[] { "" };
				socket.Receive(buff);
				words = Encoding.ASCII.GetString(buff).Split();
				foreach(string s in words) {
					switch(s) {
						case "Stanby":
							execute = execute == null ? true : execute;
							break;
						case "Execute":
							execute = execute == null ? false : execute;
							break;
					}
				}
			}
			return execute;
		}
		/// <summary>
		/// リスタート
		/// </summary>
		/// <param name="socket">接続済みのSocket</param>
		/// <returns>再起動に成功したらtrue</returns>
		bool Restart(Socket socket) {
			// Saved before the socket is closed, because it is the address used to reconnect after
			// the reboot.
			var destination = socket.RemoteEndPoint;
			socket.Send(Encoding.ASCII.GetBytes("REB:\r\n"));
			int avail;
			ResponseState state = ResponseState.None;
			var sw = Stopwatch.StartNew();
			do {
				avail = WaitRecieve(socket, TIMEOUT);
				if(0 < avail) {
					byte[] buff = new byte[avail];
					socket.Receive(buff);
					foreach(string word in Encoding.ASCII.GetString(buff).Trim().Split()) {
						if(word == "OK") {
							state = ResponseState.Success;
						}
					}
				} else if(avail < 0) {
					state = ResponseState.SocketError;
				}
				// Past one minute the state becomes TimeOut, even when "OK" arrived in the same
				// pass.
				if(ONE_MINUTS_MS < sw.ElapsedMilliseconds) {
					state = ResponseState.TimeOut;
				}
			} while(state == ResponseState.None);
			sw.Stop();
			socket.Close();
			if(state != ResponseState.Success)
				return false;

			// Short pause before the first reconnect attempt after the unit accepts the reboot.
			Thread.Sleep(1500);

			socket = CreateSocket();
			state = ResponseState.None;
			sw.Reset();
			sw.Start();

			// TimedOut and ConnectionRefused are retried, and other socket errors stop the loop.
			// After five minutes TimeOut is set, but one more Connect is tried, and a success
			// overrides it.
			while(state == ResponseState.None) {
				try {
					if(sw.ElapsedMilliseconds > (5 * ONE_MINUTS_MS)) {
						state = ResponseState.TimeOut;
					}
					socket.Connect(destination);
					state = ResponseState.Success;
				}
				catch(SocketException e) {
					Program.Logger.Warn(e.Message + " : " + e.SocketErrorCode);
					if(e.SocketErrorCode != SocketError.TimedOut && e.SocketErrorCode != SocketError.ConnectionRefused)
						state = ResponseState.SocketError;
				}
			}
			switch(state) {
				case ResponseState.Success:
					// One poll on the new connection; its result is not used.
					Polling(socket);
					ShowMessage(Properties.Resources.RestartComplete);
					break;
				case ResponseState.TimeOut:
					// SocketError shows no message; the return value reports the failure.
					ShowMessage("Reboot faild", MessageBoxIcon.Exclamation);
					break;
			}
			socket.Close();
			return (state == ResponseState.Success);
		}
		/// <summary>
		/// Socket作成
		/// </summary>
		/// <returns>作成したSocket</returns>
		Socket CreateSocket() {
			Socket ret = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			ret.LingerState = new LingerOption(false, 0);
			ret.NoDelay = true;
			ret.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			return (ret);
		}
		/// <summary>
		/// プラグインロード
		/// </summary>
		void LoadPlugin() {
			var typeName = typeof(IOptionInformation).FullName;
			var baseDir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
			// The executable's folder and its plugin subfolder; the paths are joined by string
			// concatenation.
			var pathArray = new string[] { @"", @"\plugin" };
			var dlls =
				from path in pathArray
				where Directory.Exists(baseDir + path)
				from fileName in Directory.GetFiles(baseDir + path, "*.dll")
				select fileName;

			foreach(var file in dlls) {
				try {
					// Every DLL found is tried. A DLL that fails to load or list its types is
					// logged and skipped whole.
					var c = System.Reflection.Assembly.LoadFile(file);
					var types = c.GetTypes();
					foreach(var t in types) {
						// Each public, concrete class implementing IOptionInformation is created
						// through its parameterless constructor and added as a combo item.
						if(t.IsClass && t.IsPublic && !t.IsAbstract && t.GetInterface(typeName) != null) {
							var value = (IOptionInformation)c.CreateInstance(t.FullName);
							comboOptionType.Items.Add(value);
						}
					}
				}
				catch(Exception e) {
					Program.Logger.Warn(e.Message);
				}
			}
		}
		/// <summary>
		/// ファイルコントロールEnableをどうにかする
		/// </summary>
		/// <param name="enable">有効にするときtrue</param>
		void SetFileControlsEnable(bool enable) {
			// Unlike SetControlEnable, this leaves the address box and the target group alone.
			txtFile.Enabled = enable;
			btnBrowse.Enabled = enable;
			btnUpdate.Enabled = enable;
			btnRestart.Enabled = enable;
		}
		/// <summary>
		/// オプション入力をリセット(combo変化時)
		/// </summary>
		void ResetOptionControls() {
			radioOptionFpga.Checked = false;
			radioOptionSoft.Checked = false;
			if(0 < comboOptionType.Items.Count) {
				comboOptionType.SelectedIndex = 0;
			} else {
				comboOptionType.SelectedIndex = -1;
			}
		}

		/// <summary>
		/// プログラムデータ送信
		/// </summary>
		/// <param name="socket">送信先のSocket</param>
		/// <param name="data">送信データ</param>
		void SendProgramData(Socket socket, byte[] data) {
			#region datalength response
			this.Invoke(
				new MethodInvoker(
					() => {
						lblStatus.Text = "Sending";
						prgProg.Value = 0;
						// The bar counts bytes, so prgProg.Value tracks done as chunks are
						// acknowledged.
						prgProg.Maximum = data.Length;
					}
				)
			);
			// 送信準備
			string message = "UPD " + data.Length.ToString() + ":\r\n";
			byte[] send = Encoding.ASCII.GetBytes(message);
			// The reply to this announcement is read and discarded; if none comes within a minute,
			// sending starts anyway.
			socket.Send(send);
			#endregion
			#region Send
			int done = 0;
			int avail = WaitRecieve(socket, ONE_MINUTS_MS);
			if(0 < avail) {
				send = new byte[avail];
				socket.Receive(send);
			}
			// データ送信ループ
			while(done != data.Length) {
				avail = SendData(socket, data, done);
				if(0 < avail) {
					// A return of 0 leaves done unchanged, so the same chunk is sent again. The
					// loop ends only when done equals data.Length.
					done += avail;
					this.Invoke(new MethodInvoker(() => { this.prgProg.Value = done; }));
				} else if(avail < 0) {
					// SendData has closed the socket after the unit gave no reply.
					throw new SocketException((int)SocketError.TimedOut);
				}
			}
			#endregion
		}
	}
}
