namespace Obrotro.WI.SnapIn.WIForms.ClientDeploy.Controls
{
	using System;
	using System.Windows.Forms;

	internal class ClientVersionTextBox : System.Windows.Forms.TextBox
	{
		public ClientVersionTextBox() : base()
		{
		}

		[System.ComponentModel.Browsable(false)]
		public bool Valid
		{
			get 
			{
				char[] sep = { ','};
				// Empty or blank text gives one empty token, which fails to parse, so it is
				// invalid; "1,2" is valid, "1,,2" is not.
				string[] tokens = Text.Trim().Split(sep);
				bool valid = true;
				foreach(string token in tokens)
				{
					int number;
					// false if the we can't parse the string as an integer
					valid &= Int32.TryParse(token, out number);
				}

				return valid;
			}
		}
	}
}
