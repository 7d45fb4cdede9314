/*
 * Supplies constant identification values for one updater option: file prefix, magic number, name
 * pattern and its single target.
 */
using System;

namespace FenveLia.Fa1010.Updater
{
	public sealed class Fa10AesInformation : FenveLia.IncamProp.FA95Updater.IOptionInformation
	{
		public string FilePrefix{ get{ return "FA10AES"; }}
		public int MagicNumber{ get{ return 542328129; }}
		public string OptionName { get { return "FA-10AES-*"; } }
		[CLSCompliant( false )]
		public FenveLia.IncamProp.FA95Updater.TargetType[] Targets
		{
			get
			{
				// Each read builds a new array, so caller edits never carry over.
				return new[]
				{
					FenveLia.IncamProp.FA95Updater.TargetType.FA95_FPGA,
				};
			}
		}
	}
}
