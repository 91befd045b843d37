// Stand-in for Windows Installer's automation object (a host that is not available here). The products
// that it knows are registry keys HKLM\SOFTWARE\WindowsInstallerStandIn\Products\<product code>, holding the
// product's attributes as values (InstalledProductName, VersionString, LocalPackage, UpgradeCode, ...)
// and a Components subkey whose values map component codes to their installed paths; the msiexec
// stand-in (stubs/msiexec) writes them when it installs a package. Asking about a product, attribute or
// component that is not there throws a COMException, as the real object does.
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace WindowsInstaller
{
    public class Installer
    {
        public const string ProductsKey = @"SOFTWARE\WindowsInstallerStandIn\Products";

        private static RegistryKey Product(string productCode)
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(ProductsKey + "\\" + productCode);
            if (key == null) throw new COMException("Unknown product " + productCode, unchecked((int)0x80070645));
            return key;
        }

        public string get_ProductInfo(string productCode, string attribute)
        {
            using (RegistryKey key = Product(productCode))
            {
                object value = key.GetValue(attribute);
                if (value == null) throw new COMException("Unknown property " + attribute, unchecked((int)0x8007066E));
                return value.ToString();
            }
        }

        public string get_ComponentPath(string productCode, string componentCode)
        {
            using (RegistryKey key = Product(productCode))
            using (RegistryKey components = key.OpenSubKey("Components"))
            {
                object path = components == null ? null : components.GetValue(componentCode);
                if (path == null) throw new COMException("Unknown component " + componentCode, unchecked((int)0x80070647));
                return path.ToString();
            }
        }

        /// <summary>The codes of the installed products that carry this upgrade code.</summary>
        public StringList get_RelatedProducts(string upgradeCode)
        {
            var codes = new List<string>();
            using (RegistryKey products = Registry.LocalMachine.OpenSubKey(ProductsKey))
            {
                if (products != null)
                    foreach (string code in products.GetSubKeyNames())
                        using (RegistryKey product = products.OpenSubKey(code))
                            if (string.Equals(product.GetValue("UpgradeCode") as string, upgradeCode, System.StringComparison.OrdinalIgnoreCase))
                                codes.Add(code);
            }
            return new StringList(codes);
        }
    }

    public class StringList : IEnumerable
    {
        private readonly List<string> items;
        internal StringList(List<string> items) { this.items = items; }
        public int Count { get { return items.Count; } }
        public string this[int index] { get { return items[index]; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }
}
