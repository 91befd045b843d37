/*
 * Dialog page state holding the RADIUS challenge text shown to the user. It starts as null and is
 * replaced through setRadiusChallenge.
 */
using System;
namespace com.obrotro.wi.ui {
	public class ChallengePageControl : DialogPageControl {

        private System.String radiusChallenge;
		
		public ChallengePageControl()
		{
			radiusChallenge = null;
		}

		public virtual System.String getRadiusChallenge()
		{
			return this.radiusChallenge;
		}
		
		public virtual void setRadiusChallenge(System.String radiusChallenge)
		{
		    this.radiusChallenge = radiusChallenge;
		}
	} // class ChallengePageControl
} // namespace com.obrotro.wi.ui
