namespace Obrotro.WI.ConfigModel.Routing.Server
{
    /// <summary>
    /// Explicit values are kept stable because the transport is stored as a number.
    /// </summary>
    public enum XMLServiceTransport
    {
        HTTP		= 0,
        HTTPS		= 1,
        SSL_RELAY	= 2,
    }
}
namespace Obrotro.WI.ConfigModel.Routing.Client
{
    /// <summary>
    /// NONE is zero, so an unset proxy type reads as NONE.
    /// </summary>
    public enum ProxyType
    {
        NONE        = 0,     // Unknown option
        AUTO        = 1,     // basically from IE internet settings
        CLIENT      = 2,     // we assume the client knows where to get this
        SOCKS       = 3,
        HTTPS       = 4,
        WPADAUTO    = 5,
    }
}
