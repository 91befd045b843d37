using System;

namespace Obrotro.WI.ConfigModel
{
    /// <summary>
    /// Marks a configuration member that is kept for older configuration files but should not be
    /// used by new code; Justification says why.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class DeprecatedAttribute : Attribute
    {
        public string Justification { get; set; }
    }
}
