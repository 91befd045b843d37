namespace Obrotro.WI.ConfigManagement
{
    /// <summary>
    /// Signals that a value held in a <see cref="SiteCreationInfo"/> has changed.
    /// </summary>
    public delegate void InfoChangedArgs();
}
