/*
 * Page state for the password reset page. It holds one flag, false until set, that says whether a
 * success message should be shown.
 */
using System;
namespace com.obrotro.wi.ui {
	public class AccountSSPasswordResetPageControl : PageControl {

        private System.Boolean showSuccessMessage;

		public AccountSSPasswordResetPageControl()
		{
			showSuccessMessage = false;
		}

		public virtual bool getShowSuccessMessage()
		{
			return this.showSuccessMessage;
		}
		
		public virtual void setShowSuccessMessage(bool value)
		{
			this.showSuccessMessage = value;
		}
	} // class AccountSSPasswordResetPageControl
} // namespace com.obrotro.wi.ui
