using System;

namespace com.obrotro.wi.install.iis
{
	public partial class IISLocation
	{
		/// <summary>
		/// The site given as its number, e.g. "1"; anything else is an invalid location.
		/// </summary>
		private void setSite(System.String siteStr)
		{
			long siteNum;
			if (siteStr == null || !long.TryParse(siteStr.Trim(), System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out siteNum))
				throw new SiteLibException(SiteLibException.INVALID_IIS_LOCATION, siteStr == null ? STR_NULL : siteStr);
			setSite(siteNum);
		}
	}
}
