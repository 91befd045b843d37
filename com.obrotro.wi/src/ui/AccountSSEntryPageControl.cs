/*
 * Page state recording which account self-service tasks the user may perform. The tasks are kept
 * as the key set of a Hashtable.
 */
using System.Collections;
namespace com.obrotro.wi.ui {
	public class AccountSSEntryPageControl : PageControl {
		
        private Hashtable allowedTasks;
		
		public virtual bool isTaskAllowed(com.obrotro.wi.accountselfservice.AccountTask task)
		{
			return allowedTasks.ContainsKey(task);
		}
		
		public virtual void setTaskAllowed(com.obrotro.wi.accountselfservice.AccountTask task)
		{
			// Only the key matters and the empty string is a placeholder value. Setting the same
			// task twice leaves getAllowedTasksCount unchanged.
			allowedTasks[task] = "";
		}
		
		public virtual int getAllowedTasksCount()
		{
			return allowedTasks.Count;
		}
		
		public AccountSSEntryPageControl()
		{
			allowedTasks = new Hashtable();
		} // ctor
	} // class AccountSSEntryPageControl
} // namespace com.obrotro.wi.ui
