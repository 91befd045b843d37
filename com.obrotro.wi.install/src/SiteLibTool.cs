/*
 * Runs the tool in two steps that share one ActionEnvironment: parseOptions builds Options from
 * the arguments, logs them and lets them act on the environment, and processSites runs each site
 * processor it holds, then the options' post-site action. Each step returns 0, or the error
 * reporter's code when a SiteLibException is thrown.
 */
using System;

using com.obrotro.wi.install.logging;
using com.obrotro.wi.install.cli;
using com.obrotro.wi.install.site;

namespace com.obrotro.wi.install
{
public class SiteLibTool {

    public static int parseOptions(System.String[] args, ActionEnvironment actEnv) {
        int returnValue = 0;
        try {
            Options options = (new Options(args, actEnv));

            Logger.getLogger().log(java.lang.Class.FromType(typeof(SiteLibTool)), "Command line options were:",
                MessageSeverity.INFO);
            Logger.getLogger().log(java.lang.Class.FromType(typeof(SiteLibTool)), options.ToString(),
                MessageSeverity.INFO);

            options.actOn(actEnv);
        }
        catch (SiteLibException e) {
            returnValue = ErrorReporter.getErrorReporter().handleError(actEnv, e);
        }
        return returnValue;
    }

    public static int processSites(ActionEnvironment actEnv) {
        int returnValue = 0;
        try {
            // For each SiteProcessor, call its process() method.
            for (java.util.Iterator it = actEnv.getSiteProcessors(); it.hasNext(); ) {
                SiteProcessor siteProcessor = (SiteProcessor) it.next();
                // Processors run in iterator order, and an exception from one skips the remaining
                // processors and postSiteProcessAction.
                siteProcessor.process(actEnv);
            }
            // Do anything else that's necessary after sites have been processed.
            actEnv.getOptions().postSiteProcessAction(actEnv);
        }
        catch (SiteLibException e) {
            returnValue = ErrorReporter.getErrorReporter().handleError(actEnv, e);
        }
        return returnValue;
    }
}
}
