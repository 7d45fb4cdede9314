// Stand-in for the maker's common controls library, which cannot be had here: a plain text box
// for an IPv4 address, with only the members the updater uses.
using System.Net;
using System.Windows.Forms;

namespace FenveLia.IncProp.Common.Controls {
	public class IpTextBox : TextBox {
		/// <summary>
		/// The address in the box, or null when the text is not one; setting null clears the box.
		/// </summary>
		public IPAddress IpAddress {
			get {
				IPAddress address;
				return IPAddress.TryParse(this.Text, out address) ? address : null;
			}
			set {
				this.Text = (value == null) ? "" : value.ToString();
			}
		}
	}
}
