/*
 * Starts the service executable under mono-service and waits until its log says the named-pipe
 * endpoint is open. It then connects a pipe client, sends SIGTERM and checks that the process
 * ends, logs its shutdown and no longer accepts connections. The finally block kills a process
 * that is still running and removes the lock file, even when an assertion fails.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using Obrotro.DeliveryServices.ProtocolTransition.ServiceHost;
using Xunit;

namespace ProtocolTransition.Tests
{
    /// <summary>
    /// Starts the service exe under mono-service as the README says and stops it with SIGTERM.
    /// </summary>
    public class ServiceHostTests
    {
        private const string PIPE_NAME = @"Obrotro\ProtocolTransitionService";

        [Fact]
        public void ServiceOpensItsEndpointOnStartAndClosesItOnSigterm()
        {
            string exe = typeof(ProtocolTransitionServiceHost).Assembly.Location;
            string log = Path.Combine(Path.GetDirectoryName(exe), "ProtocolTransitionService.log");
            // A lock file unique to this run, so mono-service never finds one left by another
            // instance and refuses to start.
            string lockFile = Path.Combine(Path.GetTempPath(), "pts-test-" + Guid.NewGuid().ToString("N") + ".lock");
            File.Delete(log);

            // --no-daemon keeps the service in the started process, so its id is the one signalled
            // and waited on.
            ProcessStartInfo start = new ProcessStartInfo("mono-service", string.Format("--no-daemon -l:{0} {1}", lockFile, exe));
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            // MONO_IOMAP=all lets Mono map Windows-style paths, with backslashes and any letter
            // case, to files.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process service = Process.Start(start))
            {
                // Output is read asynchronously so a full stdout buffer cannot block the service.
                service.BeginOutputReadLine();
                try
                {
                    WaitForLog(log, "The service is open at net.pipe://localhost/Obrotro/ProtocolTransitionService.");
                    using (NamedPipeClientStream client = new NamedPipeClientStream(".", PIPE_NAME, PipeDirection.InOut))
                    {
                        client.Connect(5000);
                        Assert.True(client.IsConnected);
                    }

                    // SIGTERM asks the service to stop; kill itself ends at once.
                    Process.Start("kill", "-TERM " + service.Id).WaitForExit();
                    Assert.True(service.WaitForExit(30000), "the service did not end on SIGTERM");
                    string text = File.ReadAllText(log);
                    Assert.Contains("INFORMATION Terminating the service.", text);
                    Assert.Contains("INFORMATION The service is closing.", text);
                    using (NamedPipeClientStream client = new NamedPipeClientStream(".", PIPE_NAME, PipeDirection.InOut))
                    {
                        // With the endpoint closed, no server answers, so Connect times out after
                        // one second.
                        Assert.Throws<TimeoutException>(() => client.Connect(1000));
                    }
                }
                finally
                {
                    if (!service.HasExited)
                    {
                        service.Kill();
                    }
                    File.Delete(lockFile);
                }
            }
        }

        private static void WaitForLog(string log, string line)
        {
            // Polls for up to 300 × 100 ms, about 30 seconds, before failing.
            for (int i = 0; i < 300; i++)
            {
                if (File.Exists(log) && File.ReadAllText(log).Contains(line))
                {
                    return;
                }
                Thread.Sleep(100);
            }
            Assert.Fail("log line not written: " + line);
        }
    }
}
