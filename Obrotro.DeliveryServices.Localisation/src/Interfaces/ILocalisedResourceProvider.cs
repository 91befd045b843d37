/*
 * Supplies localised strings by culture, picks a culture from preferred names, and exposes a
 * default culture.
 */
using System.Globalization;

namespace Obrotro.DeliveryServices.Localisation.Interfaces
{
    public interface ILocalisedResourceProvider
    {
        string GetString(CultureInfo language, string key);

        CultureInfo FindBestUserCulture(string[] preferredCultureNames);

        CultureInfo DefaultCulture { get; }
    }
}
