/*
 * Checks three diagnostics pieces against the test configuration file: the logger built from its
 * configuration section, the resx localiser and how it falls back between cultures, and the
 * tracer, including a temporary file trace. Output from the logger and tracer goes to files next
 * to that configuration file. The tests read those files back and match them line by line or by
 * contained text.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using Obrotro.DeliveryServices.Diagnostics;
using Obrotro.DeliveryServices.Helpers;
using Obrotro.DeliveryServices.Localisation;
using Obrotro.DeliveryServices.Logging.Common;
using Obrotro.DeliveryServices.Logging.Interfaces;
using Xunit;

namespace DeliveryServices.Tests
{
    public class DiagnosticsTests
    {
        /// <summary>
        /// Folder of the test configuration file; the test expects the log and trace files it names
        /// to be written here.
        /// </summary>
        static readonly string folder = Path.GetDirectoryName(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);

        [Fact]
        public void ConfiguredLoggerWritesLocalisedMessagesToItsTextFile()
        {
            string log = Path.Combine(folder, "DeliveryServices.Tests.log");
            // Deleting the log first means the lines read below come only from this run.
            File.Delete(log);
            var config = (LoggerConfigurationSection)ConfigurationManager.GetSection("obrotro.deliveryservices/logger");
            // Logger.LogProvider is static, so it is set here and set back to null in the finally
            // block, which keeps later tests from writing through this provider.
            Logger.LogProvider = (ILogger)new LoggerFactory().CreateObject(config);
            try
            {
                // The key is localised and formatted with the argument, so the French resource
                // writes "Service PTS démarré".
                Logger.Log(7, 3, MessageType.WARNING, "Test:Started", "PTS");
                // A key with no resource is written as the key itself, and the exception's message
                // follows on a line of its own.
                Logger.Log(8, 3, new InvalidOperationException("boom"), "Test:Unknown");
            }
            finally
            {
                Logger.LogProvider = null;
            }

            string[] lines = File.ReadAllLines(log);
            Assert.StartsWith("Initialised ", lines[0]);
            Assert.EndsWith(" 7 3 WARNING Service PTS démarré", lines[1]);
            Assert.EndsWith(" 8 3 ERROR Test:Unknown", lines[2]);
            Assert.Contains(lines, l => l == "boom");
        }

        [Fact]
        public void LocaliserReadsPrefixedKeysFromResxFilesOnDisk()
        {
            Assert.Equal("Hello World", LocalisationHelper.GetString("Test:Greeting", "World"));

            var provider = (ResXNamespacedResourceManager)new ResxLocalisationFactory().CreateObject(
                (ConfigurationSection)ConfigurationManager.GetSection("obrotro.deliveryservices/localisation"));
            // fr-CA falls back to the fr resource, and de-DE, which has no German resource, falls
            // back to the default English one. A key missing from the prefix's files, or a prefix
            // with no files, comes back unchanged. FindBestUserCulture skips the unknown "xx" and
            // reduces fr-BE to fr.
            Assert.Equal("Service {0} démarré", provider.GetString(new CultureInfo("fr-CA"), "Test:Started"));
            Assert.Equal("Service {0} started", provider.GetString(new CultureInfo("de-DE"), "Test:Started"));
            Assert.Equal("Hello {0}", provider.GetString(new CultureInfo("fr-FR"), "Test:Greeting"));
            Assert.Equal("Test:Farewell", provider.GetString(new CultureInfo("fr-FR"), "Test:Farewell"));
            Assert.Equal("Other:Greeting", provider.GetString(new CultureInfo("en"), "Other:Greeting"));
            Assert.Equal("fr", provider.FindBestUserCulture(new[] { "xx", "fr-BE" }).Name);
        }

        [Fact]
        public void ResourcesOutsideTheConfigurationFolderAreRefused()
        {
            var section = new LocalisationConfigSection { DefaultCulture = "en" };
            // A resource path that climbs out of the configuration folder makes the factory throw,
            // with the path in the message.
            section.ResxConfigCollection.Add(new LocalisedResxConfig { Prefix = "Up", ResourcePath = "../Test" });

            Exception e = Assert.Throws<Exception>(() => new ResxLocalisationFactory().CreateObject(section));
            Assert.Contains("../Test", e.Message);
        }

        [Fact]
        public void TracerWritesToItsConfiguredSourceAndToAFileTrace()
        {
            Tracer tracer = TracerManager.GetTracer("ObrotroDeliveryServices:Tests");
            tracer.WriteInformation("token for {0}", "alice");
            // Verbose lies below the configured level, so this line must not reach the trace file.
            tracer.WriteVerbose("not at this level");
            // With no arguments given, the braces stay literal instead of being treated as a
            // format item.
            tracer.WriteError("bad value {x}");
            // Flushing before the read puts any buffered output on disk.
            tracer.Flush();
            string configured = File.ReadAllText(Path.Combine(folder, "DeliveryServices.Tests.trace"));
            Assert.Contains("token for alice", configured);
            Assert.DoesNotContain("not at this level", configured);
            Assert.Contains("bad value {x}", configured);

            string file = Path.Combine(folder, "DeliveryServices.Tests.filetrace");
            // The wrapper adds a trace listener while it is open. The count compared afterwards
            // shows that Dispose removed the listener, and the message written after the block
            // must not reach the file.
            int listeners = System.Diagnostics.Trace.Listeners.Count;
            using (new FileTracerWrapper(file, "Tests"))
            {
                tracer.WriteWarning("inside the file trace");
            }
            tracer.WriteWarning("after the file trace");
            Assert.Equal(listeners, System.Diagnostics.Trace.Listeners.Count);
            string traced = File.ReadAllText(file);
            Assert.Contains("inside the file trace", traced);
            Assert.DoesNotContain("after the file trace", traced);
        }
    }
}
