/*
 * Starts the whole program through Ui.RunProgram and checks the first window: title, version
 * label, status, the target and address restored from settings, and the option loaded from
 * FA10AES.dll. It also checks the log lines written around the run. Other tests build MainForm
 * directly to check which controls each target enables, and how Browse filters files and fills the
 * file box. TargetAndAddressComeBackAtTheNextStart relies on UpdateTests.Update to save settings
 * through a real update.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FenveLia.IncamProp.FA95Updater;
using Xunit;

namespace FenveLia.FA1010.Updater.Tests {
	public class StartTests {
		/// <summary>
		/// The log is opened with ReadWrite and Delete sharing so it can be read while the logger
		/// still holds it. If no log exists yet, the method returns an empty string.
		/// </summary>
		static string ReadLog() {
			var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FA1010Updater.log");
			if(!File.Exists(path))
				return "";
			using(var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
			using(var reader = new StreamReader(stream)) {
				return reader.ReadToEnd();
			}
		}

		[Fact]
		public void ProgramOpensTheWindowWithTheOptionPlugin() {
			// The earlier length lets the check below look only at lines written by this run.
			var logBefore = ReadLog().Length;
			Ui.RunProgram(form => {
				Assert.Equal("FA1010 Updater", form.Text);
				var version = typeof(MainForm).Assembly.GetName().Version;
				Assert.Equal("Version : " + version.ToString(3), Ui.Find<Label>(form, "lblVersion").Text);
				Assert.Equal("Ready", Ui.Find<StatusStrip>(form, "stsInfo").Items["lblStatus"].Text);
				// Settings.Default.Target is used as an index into this array, so the order must
				// match the program's target numbering.
				var radios = new[] { "radioMuSoft", "radioMuFpga", "radioRemote", "radioDccRemote", "radioOptionA", "radioOptionB", "radioOptionC", "radioOptionD" };
				Assert.True(Ui.Find<RadioButton>(form, radios[Properties.Settings.Default.Target]).Checked);
				Assert.Equal(Properties.Settings.Default.LastAddress, Ui.Find<Control>(form, "txtAddress").Text);
				// The option comes from FA10AES.dll beside the exe.
				var option = Ui.Find<ComboBox>(form, "comboOptionType").Items.Cast<IOptionInformation>().Single();
				Assert.Equal("FA-10AES-*", option.OptionName);
				Assert.Equal("FA10AES", option.GetType().Assembly.GetName().Name);
			});
			var log = ReadLog().Substring(logBefore);
			Assert.Contains("Application Start", log);
			Assert.Contains("Application Finished", log);
		}

		[Fact]
		public void TargetAndAddressComeBackAtTheNextStart() {
			// A first start: the settings this test process saved are removed.
			var store = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			// Only user.config files whose path names the test assembly are deleted. Reload then
			// makes the defaults apply.
			foreach(var file in Directory.GetFiles(store, "user.config", SearchOption.AllDirectories).Where(f => f.Contains("FA1010Updater.Tests")))
				File.Delete(file);
			Properties.Settings.Default.Reload();
			Ui.RunProgram(form => {
				// With no saved settings, the main software target is checked.
				Assert.True(Ui.Find<RadioButton>(form, "radioMuSoft").Checked);
				Assert.Equal(Properties.Settings.Default.Properties["LastAddress"].DefaultValue, Ui.Find<Control>(form, "txtAddress").Text);
			});

			UpdateTests.Update(60010, UpdateTests.WriteImage("FA10RU_kept.ais"), new[] { "radioRemote" }, Properties.Resources.UpdateComplete, "OK");
			Properties.Settings.Default.Reload();
			Ui.RunProgram(form => {
				Assert.True(Ui.Find<RadioButton>(form, "radioRemote").Checked);
				Assert.Equal("127.0.0.1", Ui.Find<Control>(form, "txtAddress").Text);
			});
		}

		[Fact]
		public void TargetsEnableTheControlsTheyNeed() {
			Ui.Run(() => {
				using(var form = new MainForm()) {
					form.Show();
					var file = Ui.Find<TextBox>(form, "txtFile");
					var group = Ui.Find<GroupBox>(form, "groupOption");
					var fpga = Ui.Find<RadioButton>(form, "radioOptionFpga");
					// Choosing an option slot enables the group and selects the first option type.
					// For the loaded option only the FPGA button shows.
					Ui.Find<RadioButton>(form, "radioOptionA").PerformClick();
					Assert.True(group.Enabled);
					Assert.Equal(0, Ui.Find<ComboBox>(form, "comboOptionType").SelectedIndex);
					Assert.True(fpga.Visible);
					Assert.False(Ui.Find<RadioButton>(form, "radioOptionSoft").Visible);
					// The file box stays disabled until an image type is chosen.
					Assert.False(file.Enabled);
					fpga.PerformClick();
					Assert.True(file.Enabled);

					Ui.Find<RadioButton>(form, "radioMuSoft").PerformClick();
					Assert.False(group.Enabled);
					Assert.True(file.Enabled);
				}
			});
		}

		[Fact]
		public void BrowseFiltersByTheTargetAndFillsTheFileBox() {
			Ui.Run(() => {
				using(var form = new MainForm()) {
					form.Show();
					// The private dialog is read by reflection so its Filter can be checked while
					// it is open.
					var dialog = (OpenFileDialog)typeof(MainForm).GetField("dlgOpen", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
					var cases = new[] {
						new { Radio = "radioMuSoft", Filter = "Application Image Script File(*.ais)|*.ais|All Files(*.*)|*.*", File = "FA1010_soft.ais" },
						new { Radio = "radioMuFpga", Filter = "Programmer Object File(*.pof)|*.pof|All Files(*.*)|*.*", File = "FA1010_fpga.pof" },
					};
					foreach(var c in cases) {
						var path = Path.Combine(Path.GetTempPath(), c.File);
						File.WriteAllBytes(path, new byte[] { 1 });
						Ui.Find<RadioButton>(form, c.Radio).PerformClick();
						// This timer ticks on this thread inside the dialog's modal loop. Once the
						// dialog is open, it types the path into the editable combo box and
						// presses Open.
						var timer = new System.Windows.Forms.Timer { Interval = 200 };
						timer.Tick += (sender, e) => {
							var open = Ui.OpenForm(f => !(f is MainForm));
							if(open == null)
								return;
							timer.Stop();
							Assert.Equal(c.Filter, dialog.Filter);
							Controls(open).OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
							Controls(open).OfType<Button>().First(button => button.Text.Replace("&", "") == "Open").PerformClick();
						};
						timer.Start();
						Ui.Find<Button>(form, "btnBrowse").PerformClick();
						// PerformClick returns only after the dialog has closed.
						timer.Dispose();
						Assert.Equal(path, Ui.Find<TextBox>(form, "txtFile").Text);
					}
				}
			});
		}

		/// <summary>
		/// Yields every descendant depth-first, each parent before its children.
		/// </summary>
		static System.Collections.Generic.IEnumerable<Control> Controls(Control parent) {
			foreach(Control child in parent.Controls) {
				yield return child;
				foreach(var grandchild in Controls(child))
					yield return grandchild;
			}
		}
	}
}
