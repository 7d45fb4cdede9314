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
		/// Waits until an open form matches.
		/// </summary>
		public static Form FindForm(Func<Form, bool> match) {
			Form found = null;
			WaitFor(() => {
				try {
					found = Application.OpenForms.Cast<Form>().FirstOrDefault(match);
				}
				catch(InvalidOperationException) {
					// Another thread opened or closed a form during the look.
				}
				return found != null;
			});
			return found;
		}

		/// <summary>
		/// Waits for a message box, presses its button and returns its text. Under Mono a
		/// message box is a form of its own on the thread that showed it.
		/// </summary>
		public static string Answer(string button) {
			var box = FindForm(form => form.GetType().Name == "MessageBoxForm");
			var fields = BindingFlags.NonPublic | BindingFlags.Instance;
			var text = (string)box.GetType().GetField("msgbox_text", fields).GetValue(box);
			var buttons = (Button[])box.GetType().GetField("buttons", fields).GetValue(box);
			box.Invoke((MethodInvoker)(() => buttons.First(b => b != null && b.Text.Replace("&", "") == button).PerformClick()));
			return text;
		}
	}
}
