/*
 * Reuses WIConfiguration unchanged, so its Type is SiteType.WI; only this assembly and subclasses
 * can construct it.
 */
using Obrotro.WI.ConfigModel.AccountSelfService;
using Obrotro.WI.ConfigModel.Client;
using Obrotro.WI.ConfigModel.Logging;
using Obrotro.WI.ConfigModel.UI;

namespace Obrotro.WI.ConfigModel
{
	public class DACConfiguration : WIConfiguration
	{
		protected internal DACConfiguration()
		{
		}
	}
}
