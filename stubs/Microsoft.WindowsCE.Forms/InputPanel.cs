// Stand-in for the Pocket PC's soft keyboard (Microsoft.WindowsCE.Forms.InputPanel), a device
// part: this machine has a real keyboard, so the panel only remembers whether it is shown.
namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel
	{
		public InputPanel()
		{
		}

		public bool Enabled { get; set; }
	}
}
