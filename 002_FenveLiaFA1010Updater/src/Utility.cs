using System.Reflection;

namespace FenveLia.FA1010.Updater {
	static class Utility {
		/// <summary>
		/// The assembly title of the program, shown in the title bars and message captions.
		/// </summary>
		public static string AssemblyTitle {
			get {
				return typeof(Utility).Assembly.GetCustomAttribute<AssemblyTitleAttribute>().Title;
			}
		}
	}
}
