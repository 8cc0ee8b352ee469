/*
 * Tests InternetDetector against local endpoints: the static constructor sets PING_HOSTS before
 * any test instance exists, so IsInternetAvailable is checked with one unresolvable name followed
 * by the loopback address. IsHostAlive is checked against an HttpListener on a free loopback port
 * that answers 200 only for /ok and 404 otherwise, and a URL with a malformed scheme must also
 * count as not alive.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

namespace ElleTec.Tests {
    public class InternetDetectorTests {
        static InternetDetectorTests() {
            // Read once, when InternetDetector builds its list: an unresolvable name comes first.
            Environment.SetEnvironmentVariable("PING_HOSTS", "nohost.invalid,127.0.0.1");
        }

        [Fact]
        public void InternetIsAvailableWhenAnyListedHostAnswers() =>
            Assert.True(InternetDetector.IsInternetAvailable());

        [Fact]
        public void HostIsAliveOnlyWhenItAnswers200() {
            var port = FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            // Serves requests on a background task while the assertions below make their calls.
            Task.Run(() => {
                while (true) {
                    var context = listener.GetContext();
                    context.Response.StatusCode = context.Request.Url.AbsolutePath == "/ok" ? 200 : 404;
                    context.Response.Close();
                }
            });
            try {
                Assert.True(InternetDetector.IsHostAlive($"http://127.0.0.1:{port}/ok"));
                Assert.False(InternetDetector.IsHostAlive($"http://127.0.0.1:{port}/missing"));
                Assert.False(InternetDetector.IsHostAlive("http//127.0.0.1"));
            } finally {
                listener.Stop();
            }
        }

        /// <summary>
        /// Binds port 0 so the OS picks an unused port, then releases it for the HttpListener.
        /// </summary>
        private static int FreePort() {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var port = ((IPEndPoint) socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }
    }
}
