using System.Drawing;
using System.Windows.Forms;

namespace LicenseWizard
{
	/// <summary>
	/// The server code entry on the install panels is the numeric text box.
	/// </summary>
	public class servercode : NumericTextBox
	{
		public servercode()
		{
			// The box scales with the font it was designed for (6x13). Where the system font is
			// wider (Mono's), it is scaled back so that it and its error icon fit beside the
			// page's other fields, which scale by DPI only.
			SizeF font = CurrentAutoScaleDimensions;
			Scale(new SizeF(6F / font.Width, 13F / font.Height));
			AutoScaleMode = AutoScaleMode.None;
		}
	}
}
