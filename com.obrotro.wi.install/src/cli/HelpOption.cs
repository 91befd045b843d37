/*
 * Help option that must stand alone on the command line. It joins the localized option and site
 * definition help texts and shows them through the NTHelpOption resource in a HelpBox window.
 */
using System;
using gui = com.obrotro.wi.install.gui;
using Application = System.Windows.Forms.Application;
namespace com.obrotro.wi.install.cli
{
	public class HelpOption:Option
	{

		public HelpOption()
		{
		}
		
		public override bool mustBeOnlyOption()
		{
			return true;
		}
		
		public  override void  actOn(ActionEnvironment actEnv)
		{
			
			java.lang.StringBuffer siteOptions = new java.lang.StringBuffer();
			
			// The generic and NT-specific texts are appended in this order, first for options and
			// then for site definitions, and the whole becomes the second format argument below.
			siteOptions.append(actEnv.getLocalizedString("HelpOptionOptions"));
			siteOptions.append(actEnv.getLocalizedString("NTHelpOptionOptions"));
			
			siteOptions.append(actEnv.getLocalizedString("HelpOptionSiteDef"));
			siteOptions.append(actEnv.getLocalizedString("NTHelpOptionSiteDef"));
			
			
			// Application.Run starts a message loop and does not return until the help window is
			// closed.
			Application.Run(new gui.HelpBox(actEnv,
			                                  actEnv.getLocalizedString("NTHelpOption", new System.String[]{"5.3.0.34",
			                                                                                 siteOptions.ToString()})));
		}
		
		public override System.String ToString()
		{
			return "NT Help";
		}
	}
}
