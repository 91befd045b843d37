/*
 * Dialog page state holding a system PIN string. It is empty rather than null until setSystemPin
 * stores a value, which may itself be null.
 */
using System;
namespace com.obrotro.wi.ui {
	public class ChangePinSystemPageControl : DialogPageControl {
		
		private System.String systemPin;

		public ChangePinSystemPageControl()
		{
			systemPin = "";
		}

		public virtual System.String getSystemPin()
		{
			return this.systemPin;
		}
		
		  public virtual void  setSystemPin(System.String systemPin)
		{
			this.systemPin = systemPin;
		}
	} // class ChangePinSystemPageControl
} // namespace com.obrotro.wi.ui
