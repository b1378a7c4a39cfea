namespace BelvoNia
{
	/// <summary>
	/// Shown at each start of an unregistered copy: the start-up dialog with a welcome.
	/// </summary>
	public class frmWelcome : frmStartup
	{
		public frmWelcome()
		{
			this.label1.Text = "Welcome to BelvoNia. This copy is unregistered: About > Register takes a registration code.";
			this.Text = "Welcome";
		}
	}
}
