/*
 * Holds the two limits for repeated log entries, with defaults of 10 and 60. Each setter rejects a
 * bad value with ArgumentException and keeps the old one.
 */
using System;

namespace Obrotro.WI.ConfigModel.Logging
{
	public class DiagnosticLogging
	{
        internal const int defaultDuplicateLogLimit = 10;
	    internal const int defaultDuplicateLogInterval = 60;
        
		// accessor properties

		public int DuplicateLogLimit
		{
			get { return duplicateLogLimit; }
			// Zero is rejected here, whereas DuplicateLogInterval accepts it.
			set
			{
				if (value > 0)
					duplicateLogLimit = value;
				else
				    throw new System.ArgumentException("Duplicate log limit must be greater than zero");
			}
		}

		public int DuplicateLogInterval
		{
			get { return duplicateLogInterval; }
			set
			{
				if (value >= 0)
					duplicateLogInterval = value;
				else
					throw new System.ArgumentException("Duplicate log interval must be greater or equal to zero");
			}
		}

		private int duplicateLogLimit = defaultDuplicateLogLimit;

		private int duplicateLogInterval = defaultDuplicateLogInterval;
	}
}
