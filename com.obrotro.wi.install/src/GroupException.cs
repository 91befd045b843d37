using System;

namespace com.obrotro.wi.install
{
	/**
	 * <summary>
	 *    Exception that indicates that an error occurred while accessing or working with
	 *    the group.
	 * </summary> 
	 */ 
	public class GroupException : Exception
	{
        /**
         * <summary>
		 *   Group name.
         * </summary> 
         */
	    private string groupName;
	    
		/**
		 * <summary>
		 *   Initializes a new instance of the <see cref="GroupException"/> class.
		 * </summary> 
		 * <param name="groupName">
		 *   Group name
	     * </param>
		 */ 
		public GroupException(string groupName)
		{
			// Uses the base parameterless constructor, so the exception carries the default
			// message; callers in this library pass the message text here.
			GroupName = groupName;
		}

		/**
		 * <summary>
         *   Initializes a new instance of the <see cref="GroupException"/> class 
         *   with a specified error message.
		 * </summary> 
		 * <param name="groupName">
		 *   Group name
	     * </param>
         * <param name="message">
         *   The message that describes the error.
         * </param>
		 */   
		public GroupException(string groupName, string message)
            : base(message)
		{
            // The group name is kept separately from the message so callers can read it without
            // parsing the text.
            GroupName = groupName;
		}
		
		/**
		 * <summary>
		 *   Initializes a new instance of the <see cref="GroupException"/> class.
		 * </summary>
		 * <param name="groupName">
		 *   Group name
	     * </param>
         * <param name="message">
         *   The message that describes the error.
         * </param>
		 * <param name="innerException">
		 *   Inner exception.
		 * </param> 
		 */ 
		public GroupException(string groupName, string message, Exception innerException)
            : base(message, innerException)
		{
            GroupName = groupName;
		}

		/**
         * <summary>
		 *   Group name.
         * </summary> 
         */
	    public string GroupName
	    {
	       get { return this.groupName; }
	       set { this.groupName = value; }
	    }

	}
}
