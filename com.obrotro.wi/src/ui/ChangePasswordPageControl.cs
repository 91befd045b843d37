namespace com.obrotro.wi.ui {
	/// <summary>
	/// Adds no state to DialogPageControl.
	/// </summary>
	public class ChangePasswordPageControl : DialogPageControl {
		public ChangePasswordPageControl()
		{
		}
	} // class ChangePasswordPageControl
} // namespace com.obrotro.wi.ui
