/*
 * Turns a comma-separated bootstrap string into a ServiceSource that describes where configuration
 * is read from. Each comma-separated piece is either a service address or a Name:Value pair that
 * sets the port, transport or SSL relay port, and anything else is rejected with
 * IllegalArgumentException. The single value WebInterface.conf, in any letter case, yields null
 * instead of a source.
 */
using System;
using System.Collections;

namespace com.obrotro.wi.install.config 
{
    public partial class ConfigurationSourceFactory
    {
		private const int      DEFAULT_PORT = 80;
		private const String   DEFAULT_TRANSPORT = "HTTP";

		/// <summary>Create a ServiceSource
		/// 
		/// This factory method creates an instance of ServiceSource using the string
		/// provided
		/// 
		/// </summary>
		/// <param name="bootstrapStr">The bootstrap string
		/// </param>
		/// <returns> An instance of ServiceSource
		/// </returns>
		public static ServiceSource createFromBootstrapParameterString(String bootstrapStr)
		{
			if (((System.Object) bootstrapStr == null) || (bootstrapStr.Length == 0)) 
			{
				throw new java.lang.IllegalArgumentException("Cannot have null or empty bootstrap string");
			}

			if (bootstrapStr.ToUpper().Equals("WEBINTERFACE.CONF"))
			{
				return null;
			}

			ServiceSource serviceSrc = new ServiceSource();
			serviceSrc.setServicePort(DEFAULT_PORT);
			serviceSrc.setTransportType(DEFAULT_TRANSPORT);

			// Tokenize
			//
			String[] commaTokens = bootstrapStr.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			long  numCommaTokens = commaTokens.Length;

			// Empty pieces are dropped by the split, so a string made only of commas, such as
			// ",,", has no tokens and fails here.
			if (numCommaTokens == 0) 
			{
				throw new java.lang.IllegalArgumentException("Incorrect format for remote configuration source");
			}

			java.util.List uris = new java.util.ArrayList();
			for (int i = 0; i < numCommaTokens; i++) 
			{
				String token;//the token after pull out ','
				String token_part;
				int numColonTokens;

				token = commaTokens[i].Trim();
				String[] colonTokens = token.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
				numColonTokens = colonTokens.Length;

				// A piece with no colon is taken whole as a service address. A trailing colon also
				// lands here, since the empty part is dropped, so "Port:" becomes an address, not
				// a setting. A piece with two or more colons falls through to the final Invalid
				// parameter.
				if (numColonTokens == 1) 
				{
					uris.add(token);

				}
				else if (numColonTokens == 2) 
				{
					token_part = colonTokens[0].Trim();
					String value = colonTokens[1].Trim();

					// Names match without regard to case, and a later pair overrides an earlier
					// one. For "srv1,port:8080,transport:https" the port becomes 8080 and the
					// transport becomes HTTPS, as setTransportType upper-cases it.
					if (token_part.ToUpper().Equals(ServiceSource.PORT.ToUpper()))
					{
						serviceSrc.setServicePort(parsePortNumber(value));

					}
					else if (token_part.ToUpper().Equals(ServiceSource.TRANSPORT.ToUpper()))
					{
						if (value.ToUpper().Equals(ServiceSource.TRANSPORT_TYPE_HTTP.ToUpper())
							|| value.ToUpper().Equals(ServiceSource.TRANSPORT_TYPE_HTTPS.ToUpper())
							|| value.ToUpper().Equals(ServiceSource.TRANSPORT_TYPE_SSL.ToUpper()))
						{
							serviceSrc.setTransportType(value);

						} 
						else 
						{
							throw new java.lang.IllegalArgumentException("Invalid transport type");
						}

					}
					else if (token_part.ToUpper().Equals(ServiceSource.SSL_RELAY_PORT.ToUpper()))
					{
						serviceSrc.setSslRelayPort(parsePortNumber(value));

					}
					else 
					{
						throw new java.lang.IllegalArgumentException("Invalid parameter");
					}
				} 
				else
				{
					throw new java.lang.IllegalArgumentException("Invalid parameter");
				}
			}

			// Settings alone are not enough: "Port:8080" gives no address and is rejected.
			if (uris.size() > 0) 
			{
				serviceSrc.setServices(uris);
			}
			else
			{
				throw new java.lang.IllegalArgumentException("No configuration services specified");
			}

			return serviceSrc;
		}
	}
}
