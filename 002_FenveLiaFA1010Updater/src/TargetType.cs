namespace FenveLia.IncamProp.FA95Updater {
	/// <summary>
	/// The kind of image a target takes; NO_TARGET, the default, takes none.
	/// </summary>
	public enum TargetType {
		NO_TARGET,
		FA95_USER,
		FA95_FPGA,
		FA95_GI,
	}
}
