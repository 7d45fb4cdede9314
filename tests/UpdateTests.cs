/*
 * Sends images to the Unit through MainForm as a user would. It compares what the Unit wrote to
 * <port>.bin with the bytes each target should get: the whole .ais, the .pof body with its offset
 * moved, the remote file less four bytes, or a header followed by the .pof body. RestartTests and
 * StartTests reuse Update and WriteImage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FenveLia.FA1010.Updater.Parser;
using FenveLia.FA1010.Updater.Stubs;
using FenveLia.IncamProp.FA95Updater;
using Xunit;

namespace FenveLia.FA1010.Updater.Tests {
	public class UpdateTests {
		internal static readonly string Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "fa1010-unit")).FullName;

		internal static string WriteImage(string name) {
			var path = Path.Combine(Folder, name);
			var data = new byte[40000];
			// Seeding with the name length makes the data repeatable for a given name.
			new Random(name.Length).NextBytes(data);
			File.WriteAllBytes(path, data);
			return path;
		}

		/// <summary>
		/// Runs an update against the unit stand-in as a user does, and returns what the port got.
		/// The message boxes that come are answered in turn: each expected text, then the button.
		/// </summary>
		internal static byte[] Update(int port, string file, string[] controls, params string[] answers) {
			// The old result is deleted so ReadAllBytes below can only see bytes from this run.
			var received = Path.Combine(Folder, port + ".bin");
			File.Delete(received);
			byte[] data = null;
			using(var unit = new Unit(Folder)) {
				unit.Start();
				Ui.Run(() => {
					using(var form = new MainForm()) {
						form.Show();
						var items = Ui.Find<StatusStrip>(form, "stsInfo").Items;
						var statuses = new List<string>();
						// Every status change is recorded in order, for the check against Sending,
						// Writing, Ready.
						items["lblStatus"].TextChanged += (sender, e) => statuses.Add(items["lblStatus"].Text);
						foreach(var name in controls) {
							var control = Ui.Find<Control>(form, name);
							if(control is CheckBox)
								((CheckBox)control).Checked = true;
							else
								((RadioButton)control).PerformClick();
						}
						Ui.Find<Control>(form, "txtAddress").Text = "127.0.0.1";
						Ui.Find<TextBox>(form, "txtFile").Text = file;
						Ui.Find<Button>(form, "btnUpdate").PerformClick();

						// Answering starts only once the WaitDialog has appeared, that is, after
						// Update was pressed and accepted.
						Ui.FindForm(f => f is WaitDialog);
						for(int i = 0; i < answers.Length; i += 2)
							Assert.Equal(answers[i], Ui.Answer(answers[i + 1]));
						Ui.WaitFor(() => Ui.Find<Button>(form, "btnUpdate").Enabled);
						Assert.Equal(new[] { "Sending", "Writing", "Ready" }, statuses);
						data = File.ReadAllBytes(received);
						// The progress bar's maximum must equal the number of bytes the port
						// received.
						Assert.Equal(data.Length, ((ToolStripProgressBar)items["prgProg"]).Maximum);
						form.Close();
					}
				});
			}
			return data;
		}

		static byte[] Update(int port, string file, params string[] controls) {
			return Update(port, file, controls, Properties.Resources.UpdateComplete, "OK");
		}

		[Fact]
		public void MainSoftwareGetsTheWholeFile() {
			var file = WriteImage("FA1010_main.ais");
			Assert.Equal(File.ReadAllBytes(file), Update(60000, file, "radioMuSoft"));
		}

		[Fact]
		public void MainFpgaGetsThePofBodyMovedToPofOffset() {
			var file = ParserTests.WritePof("FA1010_fpga.pof", "oOPTION_BITS 20 0;");
			// The expected body is the parsed .pof with Offset set to 0x02000000.
			var expected = new PofParser(file) { Offset = 0x02000000 }.Data;
			Assert.Equal(expected, Update(60001, file, "radioMuFpga"));
		}

		[Fact]
		public void RemotesGetTheFileLessItsFirstFourBytes() {
			foreach(var target in new[] { new[] { "radioRemote", "FA10RU_remote.ais" }, new[] { "radioDccRemote", "FA10DCCRU_dcc.ais" } }) {
				var file = WriteImage(target[1]);
				// Both remote targets use port 60010.
				Assert.Equal(File.ReadAllBytes(file).Skip(4), Update(60010, file, target[0]));
			}
		}

		[Fact]
		public void OptionSlotGetsTheHeaderThenThePofBody() {
			// 0x80000 bits are 0x10000 bytes, which is the whole 64 KiB block.
			var file = ParserTests.WritePof("FA10AES_option.pof", "mPage_0 0 80000;");
			// Option C maps to slot 2 and port 60002, as the header check below expects.
			var received = Update(60002, file, "radioOptionC", "radioOptionFpga");
			Assert.Equal(542328129, BitConverter.ToInt32(received, 0));
			Assert.Equal(2, BitConverter.ToInt16(received, 10));
			var expected = SubFxn.CreateHeader(2, 542328129, TargetType.FA95_FPGA).Concat(new PofParser(file).Data);
			Assert.Equal(expected, received);
		}
	}
}
