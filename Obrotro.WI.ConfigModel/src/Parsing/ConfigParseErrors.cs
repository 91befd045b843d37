namespace Obrotro.WI.ConfigModel.Parsing
{
    /// <summary>
    /// Error numbers that the PNA client parser records; each value is the matching
    /// ErrorRecorder.PNAgentClientParseError number.
    /// </summary>
    public enum ConfigParseErrors
    {
        INVALID_BOOL       = 2,
        INVALID_UI_OPTIONS = 5,
        INVALID_URL        = 10,
        NO_LOGON_METHODS   = 16,
        MAX_FAILOVER       = 17,
    }
}
