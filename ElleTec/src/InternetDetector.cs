using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace ElleTec {
    /// <summary>
    /// Detects internet availability.
    /// </summary>
    public class InternetDetector {
        /// <summary>
        /// Check if Internet is available.
        /// </summary>
        public static bool IsInternetAvailable() => IsConnectionAvailable() && IsGooglePingable();

        /// <summary>
        /// Asks wininet for its connection state; the out flags are ignored and only the returned
        /// bool is used, so this reports a configured connection, not reachability.
        /// </summary>
        public static bool IsConnectionAvailable() {
            int desc;
            return InternetGetConnectedState(out desc, 0);
        }
        
        /// <summary>
        /// Pings often-reached hosts to check internet availability.
        /// </summary>
        private static bool IsGooglePingable() => 
            GoogleDnsServerIpList.Any(IsHostPingable);

        /// <summary>
        /// Pings a given host to check if it's reachable.
        /// </summary>
        private static bool IsHostPingable(string host) {
            // Any ping failure, including a host that cannot be resolved or a missing network,
            // yields false instead of throwing.
            try {
                var buff = new byte[32];
                // One second per host; with two servers tried in turn, IsGooglePingable can take
                // about two seconds before returning false.
                int timeout = 1000;
                PingOptions options = new PingOptions();
                using (Ping ping = new Ping()) {
                    PingReply pingReply = ping.Send(host, timeout, buff, options);
                    return pingReply?.Status == IPStatus.Success;
                }
            } catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// Pings a given host to check if it's alive (and the website is not down)
        /// </summary>
        public static bool IsHostAlive(string host, int timeout = 3000) {
            try {
                // WebRequest.Create throws on a malformed or unsupported address, which the catch
                // turns into false.
                WebRequest webRequest = WebRequest.Create(host);
                webRequest.Timeout = timeout;
                // HEAD fetches headers only, so no body is downloaded just to test the address.
                webRequest.Method = "HEAD";
                using (HttpWebResponse response = (HttpWebResponse) webRequest.GetResponse()) {
                    // Only 200 counts as alive; error statuses throw in GetResponse and land in
                    // the catch, and other non-error codes return false.
                    return response.StatusCode == HttpStatusCode.OK;
                }
            } catch (Exception) {
                return false;
            }
        }

        [DllImport("wininet.dll")]
        private static extern bool InternetGetConnectedState(out int flags, int reserved);

        #region GoogleDnsServerIpList
        /// <summary>
        /// Any IsHostPingable over these addresses decides the result, so the list must stay
        /// non-empty or the ping check always fails. PING_HOSTS (comma-separated) replaces them.
        /// </summary>
        [NotNull] 
        private static readonly string[] GoogleDnsServerIpList =
            Environment.GetEnvironmentVariable("PING_HOSTS")?.Split(',') ?? new[] {
            "8.8.8.8",
            "8.8.4.4",
        };
        #endregion
    }
}
