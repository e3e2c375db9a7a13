/*
 * Static helpers that turn stored line markers into multi-line display text and pick this
 * machine's IPv4 address.
 */
namespace ZalvaTra {
    using System;
    using System.Net;

    class Common {

        public static string GetTextBoxValue(string value) {
            // Each marker becomes its own separator line: "a|nb" yields "a", a newline, the
            // separator, a newline, then "b".
            return value.Replace(Constants.NEW_LINE, Environment.NewLine + Constants.TEXT_SEPARATOR + Environment.NewLine);
        }

        public static string GetLocalIPAddress() {
            var host = Dns.GetHostEntry(Dns.GetHostName());

            foreach (var ip in host.AddressList) {
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) {
                    return ip.ToString();
                }
            }

            // Reached when every resolved address is IPv6, or when none resolve.
            throw new Exception("Local IP Address Not Found!");
        }
    }
}
