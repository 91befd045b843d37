using System;
using System.Windows.Forms;
using System.Security.Permissions;
using UITests.Support;

namespace Obrotro.WI.SnapIn.Forms.Controls 
{
	///<summary>
	/// ResultPaneTextBox is a class to derive many of the text boxes used in the
	/// result panes from. If the user types Escape in a ResultPaneTextBox, the
	/// selection will be cancelled.
	/// 
	/// This is a subclass of TextBox because we need access to the protected
	/// WndProc method.
	/// </summary>
	[UITestsIgnoreClass(IgnoreCategory.AccessibleName)]
	public class ResultPaneTextBox : TextBox 
	{
		private const int WmKeydown = 0x0100;
		private const int VkEscape = 0x1B;

		/// <summary>
		/// Initializes a new instance of ResultPaneTextBox.
		/// </summary>
		public ResultPaneTextBox() 
		{
			SetStyle(ControlStyles.Selectable, true);
		}

		/// <summary>
		/// Clears the selection on Escape and ignores exceptions from the default processing.
		/// </summary>
		[SecurityPermissionAttribute(SecurityAction.LinkDemand,UnmanagedCode=true)]
		protected override void WndProc(ref Message m) 
		{
			if (m.Msg == WmKeydown) 
			{
				// Escape collapses the selection and is consumed, so default processing never sees
				// it.
				if ((int)m.WParam == VkEscape) 
				{
					SelectionLength = 0;
					m.Result = (System.IntPtr)1;
					return;
				}
			}

			// Allow system to do its thing
			try 
			{
				// Any exception from default processing is swallowed here.
				base.WndProc(ref m);
			} 
			catch (Exception) 
			{
			}
		}
	}
}
