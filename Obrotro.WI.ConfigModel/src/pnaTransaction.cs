/*
 * Specializes the typed transaction for PNA configuration and, when a commit succeeds, copies
 * client settings as JSON into the configuration current after the commit.
 */
namespace Obrotro.WI.ConfigModel
{
    public interface IPNATransaction : ITransaction<PNAConfiguration>
    {
        PNAClientConfiguration ClientConfiguration { get; }
    }

    public class PNATransaction : Transaction<PNAConfiguration>, IPNATransaction
    {
        public PNATransaction(PNAConfiguration configuration, PNAClientConfiguration clientConfig) : base(configuration)
        {
        }

        /// <summary>
        /// Read through Configuration on every access, so it follows whichever configuration the
        /// transaction holds at that moment.
        /// </summary>
        public PNAClientConfiguration ClientConfiguration
        {
            get { return Configuration.ClientConfiguration; }
        }

        /// <summary>
        /// Configuration is captured before base.Commit and read again after it, so client settings
        /// from the old instance reach the new one; a failed commit copies nothing.
        /// </summary>
        public override bool Commit()
        {
            var oldConfig = Configuration;
            bool commitStatus = base.Commit();
            if (commitStatus)
            {
                PNAClientConfiguration oldClientConfig = oldConfig.ClientConfiguration;
                string json;
                oldClientConfig.ExportConfiguration(out json);

                PNAClientConfiguration newClientConfig = Configuration.ClientConfiguration;
                if (newClientConfig != null)
                    newClientConfig.ImportConfiguration(json);
            }
            return commitStatus;
        }
    }
}
