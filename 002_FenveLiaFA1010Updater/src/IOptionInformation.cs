namespace FenveLia.IncamProp.FA95Updater {
	/// <summary>
	/// An option board that a plugin DLL beside the exe describes; LoadPlugin lists every public
	/// class that implements it.
	/// </summary>
	public interface IOptionInformation {
		/// <summary>
		/// The start of the image file names, without the "_" that follows it.
		/// </summary>
		string FilePrefix { get; }
		/// <summary>
		/// Written into the header sent before the option's image.
		/// </summary>
		int MagicNumber { get; }
		/// <summary>
		/// The name shown in the option type list.
		/// </summary>
		string OptionName { get; }
		/// <summary>
		/// The image types the option takes; they choose the Soft and FPGA buttons shown.
		/// </summary>
		TargetType[] Targets { get; }
	}
}
