/*
 * A command-line option with no parameter; acting on it only turns on automatic enabling of
 * ASP.NET in IIS in the setup action environment, and it does nothing else itself.
 */
namespace com.obrotro.wi.install.cli
{
	using System;
	using com.obrotro.wi.install;

        /// <summary>
        /// Tell setup that we want to auto enable asp.net in iis 
        /// </summary>
        public class AutoEnableASPNEToption : com.obrotro.wi.install.cli.Option
        {
                /// <exception cref="SiteLibException" />
                public AutoEnableASPNEToption()
                {
                        return;
                }
                
                /// <exception cref="SiteLibException" />
                public override void  actOn(ActionEnvironment actEnv)
                {
                        // The cast assumes setup's own environment; any other ActionEnvironment
                        // throws InvalidCastException here.
                        SetupActionEnvironment setupActEnv = (SetupActionEnvironment) actEnv;
                        setupActEnv.setAutoEnableASPNET(true);
                        
                        return ;
                }
                
                
                public override System.String ToString()
                {
                        return "Auto enable ASP.NET in IIS";
                }
        }
}
