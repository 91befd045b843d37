using Obrotro.WI.ConfigModel;

namespace Obrotro.WI.ConfigManagement
{
	/// <summary>
	/// This class is used to classify the different types of site specific command line arguments used by the LSM.
	/// </summary>
	public class SiteSpecificCmdLineArgs
	{

		#region Public Readonly fields

		/// <summary>
		/// One shared instance exists for each site family, and each is reused for every site of
		/// its type.
		/// </summary>
		public static readonly SiteSpecificCmdLineArgs WIArgs = new SiteSpecificCmdLineArgs("WIDest", "WICurrent");

		public static readonly SiteSpecificCmdLineArgs PNAArgs = new SiteSpecificCmdLineArgs("PNADest", "PNACurrent");

		public static readonly SiteSpecificCmdLineArgs DACArgs = new SiteSpecificCmdLineArgs("DACDest", "DACCurrent");
		#endregion

		#region Private member variables
		/// <summary>
		/// The command line argument for the destination of this particular type of site.
		/// </summary>
		private string m_DestinationArg;

		/// <summary>
		/// The command line argument for the current location of this particular type of site.
		/// </summary>
		private string m_CurrentArg;
		#endregion

		#region Constructors-Destructor
		/// <summary>
		/// The constructor for this type of class is private, as there is only a fixed number of SiteSpecificCmdLineArgs and therefore each
		/// object is readonly static
		/// </summary>
		/// <param name="destinationArg">The command line argument for the destination of this particular type of site.</param>
		/// <param name="currentArg">The command line argument for the current location of this particular type of site.</param>
		private SiteSpecificCmdLineArgs(string destinationArg, string currentArg)
		{
			// The constructor takes the destination first and then the current name, the opposite
			// of the order in which they are read.
			m_DestinationArg = destinationArg;
			m_CurrentArg = currentArg;
		}
		#endregion

		#region Public methods
		/// <summary>
		/// A function that creates a SiteSpecificCmdLineArgs based upon a local site type
		/// </summary>
		/// <param name="type">The SiteType to use to create the correct SiteSpecificCmdLineArgs</param>
		/// <returns>A SiteSpecificCmdLineArgs based upon the SiteType provided</returns>
		public static SiteSpecificCmdLineArgs FromSiteType(SiteType type)
		{
			// Any site type without a case gives null, and the site commands would then fail when
			// they read the argument names.
			SiteSpecificCmdLineArgs args = null;
			switch (type)
			{
				case SiteType.WI:
					args = WIArgs;
					break;
				case SiteType.PNA:
					args = PNAArgs;
					break;
				case SiteType.DAC:
					args = DACArgs;
					break;
			}
			return args;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the destination arg.
		/// </summary>
		public string DestinationArg
		{
			get
			{
				return m_DestinationArg;
			}
		}

		/// <summary>
		/// Gets the current arg.
		/// </summary>
		public string CurrentArg
		{
			get
			{
				return m_CurrentArg;
			}
		}
		#endregion

	}
}
