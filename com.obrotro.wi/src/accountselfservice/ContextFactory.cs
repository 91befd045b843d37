using System;
using com.obrotro.wi.types;
namespace com.obrotro.wi.accountselfservice
{
	
    /// <summary>
    /// Builds the question-based context for an account task for the given user and domain at the
    /// service URL.
    /// </summary>
    public interface ContextFactory
	{
		/// <exception cref="UserLockedOutException">
		/// </exception>
		/// <exception cref="TaskDeniedException">
		/// </exception>
		/// <exception cref="com.obrotro.wi.util.ServiceCommunicationException">
		/// </exception>
		QuestionBasedContext getQuestionBasedContext(System.String url, System.String username, System.String domain, AccountTask task);
	}
}
