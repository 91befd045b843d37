/*
 * Stores named millisecond timestamps in a map, pairs keys that share a name after the Start or
 * End prefix into durations, and writes the results into one section of an ICAFile. It also keeps
 * a session counter. Each public method that reads or changes state locks on the instance, so one
 * object can be shared across threads. Callers record timings with addTiming, addMilliTiming or
 * addTickTiming, read them back with getTiming or calculateDuration, and call write to export
 * them.
 */
namespace com.obrotro.wi.metrics
{
	
	using com.obrotro.wing;
	using com.obrotro.wi.util;
	
	using java.util;
	
	public class PerformanceMetrics
	{
		/// <summary>
		/// Returned by getTiming and calculateDuration when a timing or duration cannot be
		/// produced; real timings are never negative, so -1 cannot be confused with a stored value.
		/// </summary>
		public const long INVALID_TIMING = (long) (- 1);
		
		/// <summary>
		/// A key such as "StartLogin" is paired with "EndLogin"; calculateDuration(String) and
		/// write both depend on these exact prefixes.
		/// </summary>
		public const System.String START_KEY_PREFIX = "Start";
		public const System.String END_KEY_PREFIX = "End";
		
		/// <summary>
		/// Every value that write emits goes under this section name of the ICAFile.
		/// </summary>
		public const System.String ICAFILE_SECTION = "_$_APPNAME_$_";
		
		private static readonly bool EUEM_TRACING_ENABLED;
		
		/// <summary>
		/// Maps each timing name to a boxed long in milliseconds; a name that is added again
		/// replaces the earlier value.
		/// </summary>
		private java.util.HashMap metrics;
		/// <summary>
		/// Starts at 1 in both constructors.
		/// </summary>
		private int sessionCount;
		
		public PerformanceMetrics()
		{
			metrics = new java.util.HashMap();
			sessionCount = 1;
		}
		
		/// <summary>
		/// Records the current time straight away under the given name; a null or empty name
		/// records nothing.
		/// </summary>
		public PerformanceMetrics(System.String initialTimingName)
		{
			metrics = new java.util.HashMap();
			sessionCount = 1;
			addMilliTiming(initialTimingName, java.lang.System.currentTimeMillis());
		}
		
		private java.util.HashMap getMetrics()
		{
			return this.metrics;
		}
		
		/// <summary>
		/// Returns -1 when the name is null or empty, is not in the map, or maps to a negative
		/// value.
		/// </summary>
		public virtual long getTiming(System.String timingName)
		{
			System.Object monitor = this;
			lock (monitor)
			{
				
				long retVal = INVALID_TIMING;
				if (isValidTimingName(timingName))
				{
					java.lang.Long timingWrapper = (java.lang.Long) this.metrics.get(timingName);
					if (isValidTiming(timingWrapper))
					{
						retVal = timingWrapper.longValue();
						trace("getTiming: [" + timingName + "=" + retVal + "]");
					}
				}
				return retVal;
			}
		}
		
		/// <summary>
		/// Entries from pm overwrite timings with the same name already held here; a null pm is
		/// ignored.
		/// </summary>
		public virtual void  addAll(PerformanceMetrics pm)
		{
			System.Object monitor = this;
			lock (monitor)
			{
				
				if (pm != null)
				{
					this.metrics.putAll(pm.getMetrics());
					trace("addAll: [mapsize=" + pm.getMetrics().size() + "]");
				}
			}
		}
		
		public virtual void  addTiming(System.String timingName)
		{
			addMilliTiming(timingName, java.lang.System.currentTimeMillis());
		}
		
		/// <summary>
		/// Invalid names and negative timings are dropped without error, so a failed add shows up
		/// later as -1 from getTiming.
		/// </summary>
		public virtual void  addMilliTiming(System.String timingName, long milliTiming)
		{
			System.Object monitor = this;
			lock (monitor)
			{
				
				if ((isValidTimingName(timingName)) && (milliTiming >= 0))
				{
					this.metrics.put(timingName, new java.lang.Long(milliTiming));
					trace("addMilliTiming: Added: [" + timingName + "=" + milliTiming + "]");
				}
			}
		}
		
		/// <summary>
		/// Divides by 10,000 because a 100-nanosecond tick is one ten-thousandth of a millisecond;
		/// for example, 15,000,000 ticks are stored as 1500 ms.
		/// </summary>
		public virtual void  addTickTiming(System.String timingName, long tickTiming)
		{
			addMilliTiming(timingName, tickTiming / (10000));
		}
		
		public virtual long calculateDuration(System.String timingName)
		{
			return calculateDuration(START_KEY_PREFIX + timingName, END_KEY_PREFIX + timingName);
		}
		
		/// <summary>
		/// A missing start or end timing reaches the static overload as -1, so the result is -1.
		/// </summary>
		public virtual long calculateDuration(System.String startTimingName, System.String endTimingName)
		{
			System.Object monitor = this;
			lock (monitor)
			{
				
				trace("calculateDuration: [" + startTimingName + "=>" + endTimingName + "]");
				
				long retVal = INVALID_TIMING;
				long startTime = getTiming(startTimingName);
				long endTime = getTiming(endTimingName);
				retVal = calculateDuration(startTime, endTime);
				return retVal;
			}
		}
		
		/// <summary>
		/// For example, start 1000 and end 1500 give 500, while end 900 or a start of -1 gives -1.
		/// Equal times give 0.
		/// </summary>
		public static long calculateDuration(long startTime, long endTime)
		{
			trace("calculateDuration: [" + endTime + "-" + startTime + "]");
			
			long retVal = INVALID_TIMING;
			if ((startTime >= 0) && (endTime >= 0) && (endTime >= startTime))
			{
				retVal = endTime - startTime;
				trace("calculateDuration: Duration: [" + retVal + "]");
			}
			return retVal;
		}
		
		private bool isValidTiming(java.lang.Long timingWrapper)
		{
			bool retVal = false;
			if ((timingWrapper != null) && (timingWrapper.longValue() >= 0))
			{
				retVal = true;
			}
			trace("isValidTiming: [" + timingWrapper + "=" + retVal + "]");
			return retVal;
		}
		
		private bool isValidTimingName(System.String timingName)
		{
			bool retVal = false;
			if (timingName != null && !timingName.Equals(""))
			{
				retVal = true;
			}
			trace("isValidTimingName: [" + timingName + "=" + retVal + "]");
			return retVal;
		}
		
		/// <summary>
		/// When a key and its partner both hold timings and the end is not before the start, the
		/// pair is written once, under the bare name, as a duration. For example, StartLogin=1000
		/// and EndLogin=1500 produce Login=500. The partner key is kept in removed so it is skipped
		/// later in the loop. Keys without a usable partner are written as raw timestamps.
		/// </summary>
		public virtual void  write(com.obrotro.wing.ICAFile icaFile)
		{
			System.Object monitor = this;
			lock (monitor)
			{
				
				java.util.ArrayList removed = new java.util.ArrayList();
				java.util.Iterator iter = this.metrics.keySet().iterator();
				while (iter.hasNext())
				{
					
					System.String timingName = (System.String) iter.next();
					long timing = getTiming(timingName);
					
					trace("write: [" + timingName + "=" + timing + "]");
					if ((!removed.contains(timingName)) && (timing >= 0))
					{
						bool isStartKey = timingName.StartsWith(START_KEY_PREFIX);
						bool isEndKey = timingName.StartsWith(END_KEY_PREFIX);
						
						trace("write: [isStartKey=" + isStartKey + ";isEndKey=" + isEndKey + "]");
						if (isStartKey || isEndKey)
						{
							// Strips whichever prefix matched, so "EndLogin" yields "Login" and
							// its partner key is "StartLogin".
							System.String pairName = (!isStartKey)?timingName.Substring(END_KEY_PREFIX.Length):timingName.Substring(START_KEY_PREFIX.Length);
							System.String pairPrefix = (!isStartKey)?START_KEY_PREFIX:END_KEY_PREFIX;
							System.String pairKey = pairPrefix + pairName;
							trace("write: [pairKey=" + pairKey + "]");
							long pairTiming = getTiming(pairKey);
							if (pairTiming >= 0)
							{
								trace("write: [pairMetric=" + pairTiming + "]");
								long startTiming = (!isStartKey)?pairTiming:timing;
								long endTiming = (!isStartKey)?timing:pairTiming;
								long duration = calculateDuration(startTiming, endTiming);
								if (duration >= 0)
								{
									trace("write: Found Duration: [" + pairName + "=" + duration + ";Removing Pair Key=" + pairKey + "]");
									timingName = pairName;
									timing = duration;
									removed.add(pairKey);
								}
							}
						}
						trace("write: Metric: [" + timingName + "=" + timing + "]");
						icaFile.setValue(ICAFILE_SECTION, timingName, System.Convert.ToString(timing));
					}
				}
			}
		}
		
		/// <summary>
		/// Negative counts are ignored and leave the current value in place; zero is accepted.
		/// </summary>
		public virtual void  setSessionCount(int count)
		{
			System.Object monitor = this;
			lock (monitor)
			{
				if (count > - 1)
				{
					sessionCount = count;
				}
			}
		}
		
		public virtual int getSessionCount()
		{
			System.Object monitor = this;
			lock (monitor)
			{
				return sessionCount;
			}
		}
		
		/// <summary>
		/// Never goes below zero: from 1 it returns 0, and at 0 it returns 0 without changing
		/// anything.
		/// </summary>
		public virtual int decrementSessionCount()
		{
			System.Object monitor = this;
			lock (monitor)
			{
				int retVal = 0;
				if (sessionCount > 0)
				{
					sessionCount--;
					retVal = sessionCount;
				}
				return retVal;
			}
		}
		
		private static void  trace(System.String message)
		{
			com.obrotro.wi.util.Trace.traceIf(EUEM_TRACING_ENABLED, java.lang.Class.FromType(typeof(PerformanceMetrics)), message);
		}
	}
}
