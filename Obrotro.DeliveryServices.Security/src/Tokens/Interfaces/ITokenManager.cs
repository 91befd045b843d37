namespace Obrotro.DeliveryServices.Security.Tokens.Interfaces
{
    /// <summary>
    /// Business logic for the token manager.
    /// </summary>
    public interface ITokenManager
    {
        /// <summary>
        /// Token services available to this manager, keyed by string.
        /// </summary>
        ITokenServices Services { get; }

    }
}
