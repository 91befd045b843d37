/*
 * Three explicitly numbered choices: add, ignore or replace.
 */
namespace Obrotro.WI.ConfigModel.PNAClient.UI
{
    public enum DesktopIntegrationOptions
    {
        ADD     = 0,
        IGNORE  = 1,
        REPLACE = 2,
    }
}
