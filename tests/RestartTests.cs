/*
 * Drives the Restart button and the reboot-after-update checkbox against the Unit on loopback. It
 * also checks that refused or failed updates send nothing and leave the window usable. Ui.Answer
 * reads each message box and presses its button, and Ui.Run gives every form its own STA thread.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using FenveLia.FA1010.Updater.Stubs;
using Xunit;

namespace FenveLia.FA1010.Updater.Tests {
	public class RestartTests {
		/// <summary>
		/// This uses the same folder as UpdateTests, so every port's .bin file lands in one place.
		/// </summary>
		static readonly string Folder = UpdateTests.Folder;

		[Fact]
		public void RestartWaitsForTheUnitToComeBack() {
			using(var unit = new Unit(Folder)) {
				unit.Start();
				Ui.Run(() => {
					using(var form = new MainForm()) {
						form.Show();
						Ui.Find<RadioButton>(form, "radioMuSoft").PerformClick();
						Ui.Find<Control>(form, "txtAddress").Text = "127.0.0.1";
						var restart = Ui.Find<Button>(form, "btnRestart");
						// After REB the Unit stops listening for RestartTime. The box must read
						// RestartComplete.
						Assert.Equal(Properties.Resources.RestartComplete, Ui.Answer("OK", restart.PerformClick));
						Ui.WaitFor(() => restart.Enabled);
					}
				});
			}
		}

		[Fact]
		public void RebootAfterAnUpdateRestartsTheUnit() {
			// The answers come in pairs: RestartConfirm is answered Yes, then RestartComplete is
			// answered OK.
			var file = UpdateTests.WriteImage("FA1010_reboot.ais");
			var received = UpdateTests.Update(60000, file, new[] { "radioMuSoft", "checkReboot" },
				Properties.Resources.RestartConfirm, "Yes", Properties.Resources.RestartComplete, "OK");
			Assert.Equal(File.ReadAllBytes(file), received);
		}

		[Fact]
		public void RefusalsSendNothingAndFailuresLeaveTheWindowUsable() {
			// Old .bin files are cleared so that the Assert.Empty check below sees only this
			// test's traffic.
			foreach(var old in Directory.GetFiles(Folder, "*.bin"))
				File.Delete(old);
			var image = UpdateTests.WriteImage("FA1010_refused.ais");
			// The three refusals are a missing file, a name without the option plugin's FA10AES_
			// prefix, and an .ais chosen for the FPGA target, which expects .pof.
			var cases = new[] {
				new { Controls = new[] { "radioMuSoft" }, File = Path.Combine(Folder, "FA1010_missing.ais"), Message = Messages.FileNotExistError },
				new { Controls = new[] { "radioOptionB", "radioOptionFpga" }, File = image, Message = Properties.Resources.FileNameNotMatch_1 + "FA10AES_" + Properties.Resources.FileNameNotMatch_2 },
				new { Controls = new[] { "radioMuFpga" }, File = image, Message = Properties.Resources.ExtentionNotMatch_POF },
			};
			Ui.Run(() => {
				using(var form = new MainForm()) {
					form.Show();
					var update = Ui.Find<Button>(form, "btnUpdate");
					var restart = Ui.Find<Button>(form, "btnRestart");
					Ui.Find<Control>(form, "txtAddress").Text = "127.0.0.1";
					using(var unit = new Unit(Folder)) {
						unit.Start();
						foreach(var c in cases) {
							foreach(var name in c.Controls)
								Ui.Find<RadioButton>(form, name).PerformClick();
							Ui.Find<TextBox>(form, "txtFile").Text = c.File;
							Assert.Equal(c.Message, Ui.Answer("OK", update.PerformClick));
							Assert.True(update.Enabled);
						}
					}
					// With no .bin file present, no port ever received a complete image.
					Assert.Empty(Directory.GetFiles(Folder, "*.bin"));

					// No unit listens now.
					Ui.Find<RadioButton>(form, "radioMuSoft").PerformClick();
					// The Unit is disposed, so nothing listens. Only a non-empty error text is
					// checked, not its wording.
					Assert.NotEmpty(Ui.Answer("OK", update.PerformClick));
					Ui.WaitFor(() => update.Enabled);
					// The status returns to Ready after the failure.
					Assert.Equal("Ready", Ui.Find<StatusStrip>(form, "stsInfo").Items["lblStatus"].Text);
					Assert.NotEmpty(Ui.Answer("OK", restart.PerformClick));
					Ui.WaitFor(() => restart.Enabled);

					// A remote image shorter than the four bytes it drops.
					var cut = Path.Combine(Folder, "FA10RU_cut.ais");
					// Two bytes are fewer than the four that a remote image drops.
					File.WriteAllBytes(cut, new byte[2]);
					Ui.Find<RadioButton>(form, "radioRemote").PerformClick();
					Ui.Find<TextBox>(form, "txtFile").Text = cut;
					Assert.NotEmpty(Ui.Answer("OK", update.PerformClick));
					Ui.WaitFor(() => update.Enabled);

					// A unit that answers the UPD header, then ends the connection.
					var listener = new TcpListener(IPAddress.Loopback, 60000);
					listener.Start();
					var unitSide = Task.Run(() => {
						using(var peer = listener.AcceptSocket()) {
							var buffer = new byte[65536];
							peer.Receive(buffer);
							peer.Send(Encoding.ASCII.GetBytes("OK"));
							peer.Shutdown(SocketShutdown.Send);
							while(peer.Receive(buffer) > 0) {
							}
						}
					});
					Ui.Find<RadioButton>(form, "radioMuSoft").PerformClick();
					Ui.Find<TextBox>(form, "txtFile").Text = image;
					// The updater is expected to report a timed-out socket error while waiting for
					// an answer.
					Assert.Equal(new SocketException((int)SocketError.TimedOut).Message, Ui.Answer("OK", update.PerformClick));
					Ui.WaitFor(() => update.Enabled);
					// The test waits for the peer to see the close before stopping the listener,
					// which frees port 60000 for later tests.
					unitSide.Wait();
					listener.Stop();
				}
			});
		}
	}
}
