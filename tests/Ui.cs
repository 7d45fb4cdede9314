using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The forms share one display and one settings store, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenveLia.FA1010.Updater.Tests {
	/// <summary>
	/// Runs a test body on an STA thread of its own, which becomes the form's UI thread.
	/// </summary>
	static class Ui {
		public static void Run(Action body) {
			Exception error = null;
			var thread = new Thread(() => {
				try {
					body();
				}
				catch(Exception e) {
					error = e;
				}
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			if(error != null)
				throw new Exception(error.Message, error);
		}

		public static T Find<T>(Control form, string name) where T : Control {
			return (T)form.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Pumps the UI thread's messages until done holds; fails after the given seconds.
		/// </summary>
		public static void WaitFor(Func<bool> done, int seconds = 30) {
			var sw = Stopwatch.StartNew();
			while(!done()) {
				if(sw.Elapsed.TotalSeconds > seconds)
					throw new TimeoutException();
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		/// <summary>
		/// The first open form that matches, or null.
		/// </summary>
		public static Form OpenForm(Func<Form, bool> match) {
			try {
				return Application.OpenForms.Cast<Form>().FirstOrDefault(match);
			}
			catch(InvalidOperationException) {
				// Another thread opened or closed a form during the look.
				return null;
			}
		}

		/// <summary>
		/// Waits until an open form matches.
		/// </summary>
		public static Form FindForm(Func<Form, bool> match) {
			Form found = null;
			WaitFor(() => (found = OpenForm(match)) != null);
			return found;
		}

		/// <summary>
		/// Runs action, then presses the named button of the message box that comes and returns
		/// its text. Under Mono a message box is a form of its own, on the thread that showed it.
		/// </summary>
		public static string Answer(string button, Action action = null) {
			string text = null;
			var fields = BindingFlags.NonPublic | BindingFlags.Instance;
			using(var timer = new System.Windows.Forms.Timer { Interval = 100 }) {
				timer.Tick += (sender, e) => {
					var box = OpenForm(form => form.GetType().Name == "MessageBoxForm");
					if(box == null)
						return;
					timer.Stop();
					text = (string)box.GetType().GetField("msgbox_text", fields).GetValue(box);
					var buttons = (Button[])box.GetType().GetField("buttons", fields).GetValue(box);
					box.Invoke((MethodInvoker)(() => buttons.First(b => b != null && b.Text.Replace("&", "") == button).PerformClick()));
				};
				timer.Start();
				if(action != null)
					action();
				WaitFor(() => text != null);
			}
			return text;
		}

		/// <summary>
		/// Starts the program through Program.Main, runs check on the window's thread, then
		/// closes the window and waits for Main to return.
		/// </summary>
		public static void RunProgram(Action<MainForm> check) {
			var main = typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
			var program = new Thread(() => main.Invoke(null, null));
			program.SetApartmentState(ApartmentState.STA);
			program.Start();
			var window = (MainForm)FindForm(form => form is MainForm && form.IsHandleCreated);
			// MainFormLoad has run once it has put the version number after the label's text.
			var version = Find<Label>(window, "lblVersion");
			WaitFor(() => (bool)window.Invoke((Func<bool>)(() => version.Text != "Version : ")));
			Exception error = null;
			window.Invoke((MethodInvoker)(() => {
				try {
					check(window);
				}
				catch(Exception e) {
					error = e;
				}
				window.Close();
			}));
			program.Join();
			if(error != null)
				throw new Exception(error.Message, error);
		}
	}
}
