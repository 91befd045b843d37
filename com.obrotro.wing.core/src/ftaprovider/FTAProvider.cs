/*
 * Transformer that makes document resources launchable by pairing each with an application that
 * plays its file extension. findResources passes the query to the source. Then, for each resource
 * typed as a document but not as an application, it queries the same source for applications
 * playing the document's extension. When a player is chosen, the document's launch behavior
 * becomes an FTALaunch around the player's launch, and the document is retyped as both document
 * and application. The returned status is the highest-precedence status among the original query
 * and every player query.
 */
using System;
namespace com.obrotro.wing.core.ftaprovider
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/obrotro/wing/core/Transformer;")]
	public class FTAProvider : Transformer
	{
		private const string DESCRIPTION = "File Type Association Transformer";

		private Provider provider;

		public FTAProvider(Provider p) : base()
		{
			if (p == null)
			{
				throw new java.lang.IllegalArgumentException("FTAProvider: Argument cannot be null");
			}
			this.provider = p;
		}

		[com.ms.vjsharp.cor.JavaThrownExceptions("2;com/obrotro/wing/AccessTokenException;com/obrotro/wing/SourceIOException;")]
		public virtual QueryResult findResources(Query query, Context env)
		{
			QueryResult qresult = this.provider.findResources(query, env);
			QueryStatus current = qresult.getStatus();
			for (int i = 0; i < qresult.getResources().Length; i++)
			{
				Resource resource = qresult.getResources()[i];
				// A resource with no type attribute is skipped.
				System.String[] resType = resource.getAttributeStringValues("Obrotro.ResourceType");
				if (resType != null)
				{
					System.Boolean doc = false;
					System.Boolean app = false;
					for (int j = 0; j < resType.Length; j++)
					{
						if (resType[j].Equals("Obrotro.MPS.Document"))
						{
							doc = true;
						}
						else if (resType[j].Equals("Obrotro.MPS.Application"))
						{
							app = true;
						}
					}
					// Resources already typed as applications, including documents converted on an
					// earlier pass, are not converted again.
					if (doc && !app)
					{
						QueryStatus converted = this.convertDocument(resource, env);
						// Only the highest-precedence status is kept, so the status of any player
						// lookup can override the original query's status.
						if (converted.isHigherPrecedenceThan(current))
						{
							current = converted;
						}
					}
				}
			}
			// The same resource array is reused; conversion has already changed its elements in
			// place.
			QueryResult result = new QueryResult(qresult.getResources(), current);
			return result;
		}

		public virtual Provider getSource()
		{
			return this.provider;
		}

		public virtual void setSource(Provider value)
		{
			if (value == null)
			{
				throw new java.lang.IllegalArgumentException("Source provider must be non-null");
			}
			this.provider = value;
		}

		public virtual System.String getComponentDescription()
		{
			return com.obrotro.wing.core.ftaprovider.FTAProvider.DESCRIPTION;
		}

		public virtual System.Int32 getComponentVersionMajor()
		{
			return 3;
		}

		public virtual System.Int32 getComponentVersionMinor()
		{
			return 3;
		}

		public virtual System.Int64 getComponentRevision()
		{
			return 0;
		}

		public virtual System.String getComponentVendor()
		{
			return "Obrotro Systems Inc.";
		}

		public virtual com.obrotro.wing.Component[] getChildComponents()
		{
			Provider[] comps = new Provider[1];
			comps[0] = this.provider;
			return comps;
		}

		public virtual void dispose()
		{
		}

		public static System.String getFileExtension(System.String filename)
		{
			if (filename == null)
			{
				return null;
			}
			// Returns null when there is no dot or the dot is the last character; otherwise the
			// extension keeps its leading dot and is upper-cased, e.g. "reports/q1.pdf" gives
			// ".PDF".
			if (filename.LastIndexOf(".") == -1 || filename.LastIndexOf(".") == filename.Length - 1)
			{
				return null;
			}
			System.String ext = com.ms.vjsharp.lang.StringImpl.toUpperCase(filename.Substring(filename.LastIndexOf(".")));
			return ext;
		}

		public static Query constructPlayerQuery(System.String extension)
		{
			Query q = new Query();
			q.addRule(new QueryRule("Obrotro.ResourceType", QueryOperator.HAS_VALUE, "Obrotro.MPS.Application"));
			q.addRule(new QueryRule("Obrotro.MPS.PlaysFileExtension", QueryOperator.HAS_VALUE, extension));
			return q;
		}

		public static System.Int32 findBestPlayer(Resource[] players, System.String extension)
		{
			// The result is an index into players: the first player with a matching file type,
			// unless a matching type is marked farm default. In that case the first such player
			// wins and the scan stops, e.g. if players 0 and 2 match and only player 2's match is
			// the default, the result is 2. With no match it stays -1.
			System.Int32 bestPlayer = -1;
			System.Boolean done = false;
			if (players == null || extension == null)
			{
				return -1;
			}
			for (int i = 0; i < players.Length && !done; i++)
			{
				System.Object[] types = players[i].getAttributeValues("Obrotro.MPS.PlaysFileType");
				if (types != null)
				{
					for (int j = 0; j < types.Length && !done; j++)
					{
						// Each attribute value is cast to FileType, so a value of any other type
						// throws here.
						com.obrotro.wing.types.FileType type = (com.obrotro.wing.types.FileType)types[j];
						if (type.supportsExtension(extension))
						{
							if (bestPlayer == -1)
							{
								bestPlayer = i;
							}
							if (type.isFarmDefault())
							{
								bestPlayer = i;
								done = true;
							}
						}
					}
				}
			}
			return bestPlayer;
		}

		[com.ms.vjsharp.cor.JavaThrownExceptions("2;com/obrotro/wing/AccessTokenException;com/obrotro/wing/SourceIOException;")]
		private QueryStatus convertDocument(Resource doc, Context env)
		{
			System.String accessURL = doc.getAttributeString("Obrotro.AccessURL");
			// With no extension, the player query is skipped and an empty result comes back, which
			// leaves bestPlayer at -1.
			QueryResult qresult = this.findPlayers(accessURL, env);
			Resource[] players = qresult.getResources();
			System.Int32 bestPlayer = com.obrotro.wing.core.ftaprovider.FTAProvider.findBestPlayer(players, com.obrotro.wing.core.ftaprovider.FTAProvider.getFileExtension(accessURL));
			// When no player is found the document is left unchanged, but the lookup status is
			// still returned.
			if (bestPlayer >= 0)
			{
				com.obrotro.wing.core.mpssource.MPSLaunch playerLaunch = (com.obrotro.wing.core.mpssource.MPSLaunch)players[bestPlayer].getBehavior("Obrotro.MPS.Launch");
				com.obrotro.wing.core.ftaprovider.FTALaunch ftaLaunch = new com.obrotro.wing.core.ftaprovider.FTALaunch(playerLaunch, accessURL);
				doc.setBehavior("Obrotro.MPS.Launch", ftaLaunch);
				// Adding the application type makes this resource skip conversion on any later
				// pass through findResources.
				doc.setAttributeValues("Obrotro.ResourceType", new System.String[] { "Obrotro.MPS.Document", "Obrotro.MPS.Application" });
				// The document takes the player's access clients, since it is now launched through
				// the player.
				doc.setAttributeValues("Obrotro.MPS.AccessClient", players[bestPlayer].getAttributeValues("Obrotro.MPS.AccessClient"));
			}
			QueryStatus status = qresult.getStatus();
			return status;
		}

		[com.ms.vjsharp.cor.JavaThrownExceptions("2;com/obrotro/wing/AccessTokenException;com/obrotro/wing/SourceIOException;")]
		private QueryResult findPlayers(System.String path, Context env)
		{
			QueryResult players = null;
			System.String extension = com.obrotro.wing.core.ftaprovider.FTAProvider.getFileExtension(path);
			if (extension == null)
			{
				players = QueryResult.empty();
			}
			else
			{
				// Player lookups go straight to the source provider, not through this transformer,
				// so the players found are not themselves converted.
				players = this.provider.findResources(com.obrotro.wing.core.ftaprovider.FTAProvider.constructPlayerQuery(extension), env);
			}
			return players;
		}
	}
}
