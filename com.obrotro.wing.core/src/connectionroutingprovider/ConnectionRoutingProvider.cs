/*
 * Transformer that passes queries to a source provider and wraps each returned resource's MPS
 * launch behavior in a CRPLaunch, so launches follow the connection routing policy. The
 * constructor builds one STA client from the global network settings. Every wrapper that
 * findResources creates shares that client, the policy and the global configuration. dispose
 * releases the client and clears the field.
 */
using System;
namespace com.obrotro.wing.core.connectionroutingprovider
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/obrotro/wing/core/Transformer;")]
	public class ConnectionRoutingProvider : Transformer
	{
		private const string DESCRIPTION = "Connection Routing Transformer";

		private Provider provider;

		private com.obrotro.wing.config.ConnectionRoutingPolicy policy;

		private com.obrotro.wing.config.GlobalConfiguration globalConf;

		private com.obrotro.wing.core.xmlclient.STAClient staclient;

		public ConnectionRoutingProvider(Provider p, com.obrotro.wing.config.ConnectionRoutingPolicy crp, com.obrotro.wing.config.GlobalConfiguration gc, com.obrotro.wing.StaticEnvironmentAdaptor env) : base()
		{
			if (p == null || crp == null || gc == null)
			{
				throw new java.lang.IllegalArgumentException("ConnectionRoutingProvider: Argument cannot be null");
			}
			this.provider = p;
			this.policy = crp;
			this.globalConf = gc;
			com.obrotro.wing.core.xmlclient.IOConfig io = new com.obrotro.wing.core.xmlclient.IOConfig(gc.getNetworkTimeoutMillis(), gc.getRequestLimitCount(), gc.getSocketPooling(), gc.getNumberOfPooledSockets(), env);
			// One client per provider instance; this provider owns it and releases it in dispose.
			this.staclient = new com.obrotro.wing.core.xmlclient.STAClientImpl(io, env);
		}

		[com.ms.vjsharp.cor.JavaThrownExceptions("2;com/obrotro/wing/AccessTokenException;com/obrotro/wing/SourceIOException;")]
		public virtual QueryResult findResources(Query query, Context env)
		{
			QueryResult qresult = this.provider.findResources(query, env);
			// Resources are changed in place, and the source's result object is returned as is.
			for (int i = 0; i < qresult.getResources().Length; i++)
			{
				Resource resource = qresult.getResources()[i];
				// The behavior is cast to MPSLaunch; resources without a launch behavior are left
				// unchanged.
				com.obrotro.wing.core.mpssource.MPSLaunch l = (com.obrotro.wing.core.mpssource.MPSLaunch)resource.getBehavior("Obrotro.MPS.Launch");
				if (l != null)
				{
					// After dispose the shared client is null, so this constructor throws
					// IllegalArgumentException for the first resource that has a launch behavior;
					// wrappers created earlier keep the client they were given.
					resource.setBehavior("Obrotro.MPS.Launch", new com.obrotro.wing.core.connectionroutingprovider.CRPLaunch(l, this.policy, this.globalConf, this.staclient));
				}
			}
			return qresult;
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
			return ConnectionRoutingProvider.DESCRIPTION;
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
			com.obrotro.wing.Component[] comps = new com.obrotro.wing.Component[1];
			comps[0] = this.provider;
			return comps;
		}

		public virtual void dispose()
		{
			// The null check makes a second call do nothing.
			if (this.staclient != null)
			{
				this.staclient.dispose();
				this.staclient = null;
			}
		}
	}
}
