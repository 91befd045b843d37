namespace com.obrotro.wi.install.progress
{
	/// <summary>
	/// Progress contract: add points to the total, then report each point crossed.
	/// </summary>
	public interface ProgressPoints
	{
		/**
		 * @param   points  int
		 */
		void insertProgressPoints(int points);
		/**
		 * @param   point   int
		 */
		void crossProgressPoint(int point);
	} //ProgressPoints
}
