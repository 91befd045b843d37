/*
 * Provides the exception used for configuration failures and a factory that turns a site type plus
 * optional settings text into the matching Configuration subclass. FromConfigType picks a creator
 * by SiteType. Each creator imports configData when it is present, and the WI and DAC creators
 * then apply a bootstrap AuthPoint over whatever was parsed. Clone copies a configuration by
 * exporting it to text and importing that text into a new object. A PNA configuration's client
 * configuration gets its own separate round trip.
 */
using System;
using System.Resources;
using System.Runtime.Versioning;
using Obrotro.WI.ConfigModel;
using Obrotro.WI.ConfigModel.Authentication;
using Obrotro.WI.ConfigModel.Client;
using Obrotro.WI.ConfigModel.Parsing;
using Obrotro.WI.ConfigModel.UI;

namespace Obrotro.WI.ConfigModel
{
	/// <summary>
	/// ErrorCode is 0 when the message-only constructor is used.
	/// </summary>
	public class ConfigurationException : ApplicationException
	{
	    private int m_ErrorCode;

	    public ConfigurationException(string message) : base(message) {}

	    public ConfigurationException(string message, int errorCode)
	      : base (message) { m_ErrorCode = errorCode; }

	    public ConfigurationException(string message, Exception inner, int errorCode)
	      : base(message, inner) { m_ErrorCode = errorCode; }

	    public int ErrorCode
	    {
          get { return m_ErrorCode; }
	    }
	}
  

	/// <summary>
	/// Holds one private instance, created by the static constructor; all public entry points are
	/// static and route through it.
	/// </summary>
	public class ConfigurationFactory
    {
        /// <summary>
        /// A null configData leaves the new configuration at its defaults. A null
        /// bootstrapAuthPoint leaves the parsed AuthPoint alone, and the PNA creator never reads
        /// it.
        /// </summary>
        public class ConfigType
        {
            public SiteType siteType;
            public  string configData;
            public AuthPoint bootstrapAuthPoint;

            public ConfigType(SiteType siteType)
            {
                this.siteType = siteType;
            }
        }

        private static ConfigurationFactory instance;
        static ConfigurationFactory()
        {
            instance = new ConfigurationFactory();
        }

	private ConfigurationFactory()
		{
        }

        /// <summary>
        /// Returns null for any SiteType other than WI, DAC or PNA, since the switch has no
        /// default. configType must not be null.
        /// </summary>
        public static Configuration FromConfigType( ConfigType configType)
        {
            Configuration config = null;

           switch (configType.siteType)
           {
               case SiteType.WI:  
                   config = instance.CreateWIConfiguration(configType);
                   break;
               case SiteType.DAC:
                   config = instance.CreateDACConfiguration(configType);
                   break;
               case SiteType.PNA:
                   config = instance.CreatePNAConfiguration(configType);
                   break;
           }
           return config;
        }



        /// <summary>
        /// The copy holds only what the exported text carries. No bootstrap AuthPoint is set, so
        /// the clone's AuthPoint comes from the exported settings.
        /// </summary>
        public static Configuration Clone(Configuration config)
        {
            ConfigType configType = new ConfigType(config.Type);
            config.ExportConfiguration(out configType.configData);
            Configuration clonedConfig = FromConfigType(configType);

            // special case for PNA
            if (clonedConfig is PNAConfiguration)
            {
                PNAConfiguration pnaConfig = (PNAConfiguration)config;
                PNAConfiguration clonedPnaConfig = (PNAConfiguration)clonedConfig;
                // The client configuration is copied by its own export and import, with the cloned
                // parent passed to the new client object.
                Clone(pnaConfig.ClientConfiguration, clonedPnaConfig);
            }

            return clonedConfig;
        }

        private static PNAClientConfiguration Clone(PNAClientConfiguration config, PNAConfiguration parent)
        {
            PNAClientConfiguration clonedClientConfig = new PNAClientConfiguration(parent);
            string configData;
            config.ExportConfiguration(out configData);
            clonedClientConfig.ImportConfiguration(configData);
            return clonedClientConfig;
        }

        private WIConfiguration CreateWIConfiguration(ConfigType configType)
        {
            WIConfiguration wiConfig = new WIConfiguration();
            
            PopulateConfiguration(wiConfig, configType);

            // Applied after the import, so it overrides any AuthPoint read from configData.
            if (configType.bootstrapAuthPoint != null)
            {
                wiConfig.AuthenticationConfiguration.AuthPoint = configType.bootstrapAuthPoint;
            }
            return wiConfig;
        }

        private DACConfiguration CreateDACConfiguration(ConfigType configType)
        {
            DACConfiguration dacConfig = new DACConfiguration();

            PopulateConfiguration(dacConfig, configType);

            if (configType.bootstrapAuthPoint != null)
            {
                dacConfig.AuthenticationConfiguration.AuthPoint = configType.bootstrapAuthPoint;
            }

            return dacConfig;
        }

        private PNAConfiguration CreatePNAConfiguration(ConfigType configType)
        {
            PNAConfiguration pnaConfig = new PNAConfiguration();

            PopulateConfiguration(pnaConfig, configType);

            return pnaConfig;
        }

        /// <summary>
        /// Skips the import only for null text. An empty string is still imported, which replaces
        /// Settings with a map holding one blank line.
        /// </summary>
        private void PopulateConfiguration(Configuration config, ConfigType configType)
        {
            if (config != null && configType.configData != null)
            {
                config.ImportConfiguration(configType.configData);
            }
        }

        /// <summary>
        /// Unlike PopulateConfiguration, both null and empty text skip the import and leave the
        /// client object at its defaults.
        /// </summary>
        public static PNAClientConfiguration CreateClientConfiguration(PNAConfiguration parentConfig, string configString)
        {
            PNAConfiguration pnaConfig = parentConfig;
            PNAClientConfiguration clientConfig = new PNAClientConfiguration(pnaConfig);
            
            if (!String.IsNullOrEmpty(configString))
            {
                clientConfig.ImportConfiguration(configString);
            }

            return clientConfig;
        }
    }

	public class ConfigFileNameStrings
    {
        public const string ConfigXml = "config.xml";
    }
}
