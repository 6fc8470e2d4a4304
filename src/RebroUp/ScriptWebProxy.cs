/*
 * Implements IWebProxy by running a proxy auto-config script in a Jint engine. The constructor
 * registers the host functions, runs the JavaScript helpers, then downloads and runs the script;
 * afterwards every GetProxy call invokes the script's FindProxyForURL in that same engine. A
 * download or script error therefore surfaces as an exception from the constructor.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Jint;

namespace RebroUp
{
	/// <summary>
	/// 自動構成スクリプトによるプロキシ
	/// </summary>
	public class ScriptWebProxy : IWebProxy
	{
		// The helper functions of a proxy auto-config script, besides dnsResolve and myIpAddress.
		private const string Helpers = @"
function isPlainHostName(host) { return host.indexOf('.') < 0; }
function dnsDomainIs(host, domain) { return host.length >= domain.length && host.substring(host.length - domain.length) == domain; }
function localHostOrDomainIs(host, hostdom) { return host == hostdom || hostdom.indexOf(host + '.') == 0; }
function dnsDomainLevels(host) { return host.split('.').length - 1; }
function isResolvable(host) { return dnsResolve(host) != null; }
function shExpMatch(str, exp) { return new RegExp('^' + exp.replace(/[.+^${}()|[\]\\]/g, '\\$&').replace(/\*/g, '.*').replace(/\?/g, '.') + '$').test(str); }
function ipNumber(ip) { var p = ip.split('.'); return ((p[0] << 24) | (p[1] << 16) | (p[2] << 8) | p[3]) >>> 0; }
function isInNet(host, pattern, mask) { var ip = dnsResolve(host); return ip != null && ((ipNumber(ip) & ipNumber(mask)) >>> 0) == ((ipNumber(pattern) & ipNumber(mask)) >>> 0); }
";

		private Engine engine = new Engine();

		public ICredentials Credentials { get; set; }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="script">スクリプトのURLまたはファイル</param>
		public ScriptWebProxy(string script)
		{
			// Registered before the helpers run, since isResolvable and isInNet call it and treat
			// null as not resolvable.
			engine.SetValue("dnsResolve", new Func<string, string>(DnsResolve));
			// Falls back to loopback when the machine's own name has no IPv4 address.
			engine.SetValue("myIpAddress", new Func<string>(() => DnsResolve(Dns.GetHostName()) ?? "127.0.0.1"));
			engine.Execute(Helpers);
			using (WebClient client = new WebClient())
			{
				engine.Execute(client.DownloadString(script));
			}
		}

		public Uri GetProxy(Uri destination)
		{
			// Only the first entry counts: "PROXY host:port; DIRECT" gives host:port, and anything
			// other than PROXY sends the request directly.
			string first = engine.Invoke("FindProxyForURL", destination.AbsoluteUri, destination.Host).ToString().Split(';')[0].Trim();
			if (first.StartsWith("PROXY ", StringComparison.OrdinalIgnoreCase))
			{
				return new Uri("http://" + first.Substring(6).Trim());
			}
			// Handing back the destination itself marks a direct request; IsBypassed depends on
			// this.
			return destination;
		}

		public bool IsBypassed(Uri host)
		{
			return GetProxy(host) == host;
		}

		private static string DnsResolve(string host)
		{
			try
			{
				// First throws when there is no IPv4 address, and the catch turns that, like any
				// DNS failure, into null.
				return Dns.GetHostAddresses(host).First(address => address.AddressFamily == AddressFamily.InterNetwork).ToString();
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
