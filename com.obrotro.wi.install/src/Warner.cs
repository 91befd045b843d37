using System;

using com.obrotro.wi.install.logging;
using com.obrotro.wi.install.warn;

namespace com.obrotro.wi.install
{

/// <summary>
/// Provides a means to warn the user about potential problems.
/// </summary>
public class Warner {
    /// <summary>
    /// Starts as null; getWarner returns null until setWarner has been called.
    /// </summary>
    private static Warner warner = null;


    // All warnings that the Warner is equipped to handle.
    public static readonly Warning0 CANNOT_UNINSTALL_OLD_PRODUCT = new
        Warning0("Cannot.uninstall.old.product");
    public static readonly Warning2 SITE_UPGRADE_FAILED = new Warning2("Failed.to.upgrade.site");
    public static readonly Warning1 SITE_UPGRADE_FALLBACK = new Warning1("Reinstalling.instead.of.upgrading");
    public static readonly Warning0 ROLLBACK_FAILED = new Warning0("Rollback.failed");
    public static readonly Warning0 SITE_FILES_DELETE_FAILED = new
        Warning0("Site.files.not.deleted");
    public static readonly Warning2 PRODUCT_UPGRADE_FAILED = new
        Warning2("Product.upgrade.failed");
    public static readonly Warning0 IIS_CONFIG_OPTION_DEPRECATED = new Warning0("IIS.config.deprecation");
    public static readonly Warning0 PTS_SHUTDOWN_FAILED = new Warning0("PTS.shutdown.failed");
    public static readonly Warning0 PTS_CONFIG_REMOVE_FAILED = new Warning0("PTS.config.remove.failed");


    /// <summary>
    /// Sets the Warner that will be used to show warnings. It is hardly ever
    /// used for setting a Warner other than the default because warnings should
    /// be consistent.
    /// </summary>
    /// <param name="newWarner"> The new Warner to be used. </param>
    public static void setWarner(Warner newWarner) {
        warner = newWarner;
    }


    /// <summary>
    /// Gets the Warner which is used to show warnings.
    /// </summary>
    /// <returns> The Warner which is used to show warnings. </returns>
    public static Warner getWarner() {
        return warner;
    }


    public Warner() {}


    /// <summary>
    /// Shows a warning.
    /// </summary>
    /// <param name="actEnv"> The current action environment. </param>
    /// <param name="warning"> The warning, which has no parameters attached to it.
    /// </param>
    public virtual void  warn(ActionEnvironment actEnv, Warning0 warning) {
        warn(actEnv, warning, new System.String[0]);
    }


    /// <summary>
    /// Shows a warning.
    /// </summary>
    /// <param name="actEnv"> The current action environment. </param>
    /// <param name="warning"> The warning, which has 1 parameter attached to it. </param>
    /// <param name="warnParam"> The first parameter for the warning.</param>
    public virtual void  warn(ActionEnvironment actEnv, Warning1 warning,
        System.String warnParam) {
        warn(actEnv, warning, new System.String[]{warnParam});
    }


    /// <summary>
    /// Shows a warning.
    /// </summary>
    /// <param name="actEnv"> The current action environment. </param>
    /// <param name="warning"> The warning, which has 2 parameters attached to it. </param>
    /// <param name="warnParam1"> The first parameter for the warning. </param>
    /// <param name="warnParam2"> The second parameter for the warning.</param>
    public virtual void warn(ActionEnvironment actEnv, Warning2 warning,
        System.String warnParam1, System.String warnParam2) {
        warn(actEnv, warning, new System.String[]{warnParam1, warnParam2});
    }


    /// <summary>
    /// Shows a warning.
    /// </summary>
    /// <param name="actEnv"> The current action environment. </param>
    /// <param name="warning"> The warning. </param>
    /// <param name="warnParams"> The warning parameters. </param>
    public virtual void warn(ActionEnvironment actEnv,
            Warning warning, System.String[] warnParams) {
        // The header string is used as a lookup key and the parameters are substituted into the
        // localized text.
        System.String localizedWarning = actEnv.getLocalizedString(
            warning.getWarningString(), warnParams);

        // replace CR and LF with space
        localizedWarning = localizedWarning.Replace('\r', ' ');
        // replace CR and LF with space
        localizedWarning = localizedWarning.Replace('\n', ' ');

        // The warning is shown before it is logged; a subclass override of showWarning changes
        // only the display.
        showWarning(actEnv, localizedWarning);

        // Record the warning in the log file as well.
        Logger.getLogger().log(this, localizedWarning, MessageSeverity.WARNING);
    }


    /// <summary>
    /// Actually shows the warning. This method can be overridden by a subclass if the
    /// warning should be shown in a way other than write to the <code>std.err</code>.
    /// </summary>
    /// <param name="actEnv"> The current action environment. </param>
    /// <param name="localizedWarning"> The localized warning. </param>
    public virtual void  showWarning(ActionEnvironment actEnv, System.String
        localizedWarning) {
        System.Console.Error.WriteLine(localizedWarning);
    }
}
}
