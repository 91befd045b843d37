using System;

namespace com.obrotro.wi.install.warn
{

/// <summary>
/// Holds the key of a warning. The subclasses differ only in type, which lets the warn overloads
/// check parameter counts at compile time.
/// </summary>
public abstract class Warning {
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="warningString"> The localized header string for the warning.
    /// </param>
    public Warning(System.String warningString) {
        this.warningString = warningString;
    }


    /// <summary>
    /// Gets the localized header string for the warning.
    /// </summary>
    /// <returns> The localized header string for the warning. </returns>
    public virtual System.String getWarningString() {
        return warningString;
    }

    private System.String warningString;
} // end of class Warning


/// <summary>
/// Warning with no parameters.
/// </summary>
public class Warning0:Warning {
    public Warning0(System.String warningString):base(warningString) {
        ;
    }
}
/// <summary>
/// Warning with one parameter.
/// </summary>
public class Warning1:Warning {
    public Warning1(System.String warningString):base(warningString) {
        ;
    }
}
/// <summary>
/// Warning with two parameters.
/// </summary>
public class Warning2:Warning {
    public Warning2(System.String warningString):base(warningString) {
        ;
    }
}
}
