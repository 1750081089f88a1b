// Stands in for WMI (System.Management throws under Mono): the members frmSelectMultipleUsers and
// LicenseChecker call, over /etc/group and /etc/passwd. Win32_Group gives the groups; ASSOCIATORS
// OF a group on this machine gives its users; any other class fails as WMI fails for it.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Management
{
	public class ObjectQuery
	{
		public string QueryString;
		public ObjectQuery(string query) { QueryString = query; }
	}

	public class SelectQuery : ObjectQuery { public SelectQuery(string query) : base(query) { } }

	public class RelatedObjectQuery : ObjectQuery { public RelatedObjectQuery(string query) : base(query) { } }

	public class ManagementException : SystemException { public ManagementException(string message) : base(message) { } }

	public class ManagementObject
	{
		/// <summary>
		/// Only Domain and Name are held, so asking for any other property that a real Win32_Group
		/// or Win32_UserAccount object carries, such as SID, throws here.
		/// </summary>
		readonly Dictionary<string, object> properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		internal ManagementObject(string domain, string name) { properties["Domain"] = domain; properties["Name"] = name; }
		public object GetPropertyValue(string name)
		{
			if (!properties.ContainsKey(name)) throw new ManagementException("Not found");
			return properties[name];
		}
		public object this[string name] { get { return GetPropertyValue(name); } }
	}

	public class ManagementObjectSearcher
	{
		readonly string query;
		public ManagementObjectSearcher(ObjectQuery query) { this.query = query.QueryString; }
		public ManagementObjectSearcher(string query) { this.query = query; }

		// A quoted WQL string: \" and \\ stand for " and \.
		const string Quoted = "\"((?:[^\"\\\\]|\\\\.)*)\"";

		public IEnumerable<ManagementObject> Get()
		{
			Match m = Regex.Match(query, @"^\s*SELECT\s+\*\s+FROM\s+(\w+)\s*$", RegexOptions.IgnoreCase);
			if (m.Success && m.Groups[1].Value.Equals("Win32_Group", StringComparison.OrdinalIgnoreCase))
			{
				foreach (string[] g in Read("/etc/group")) yield return new ManagementObject(Environment.MachineName, g[0]);
				yield break;
			}
			m = Regex.Match(query, @"^\s*ASSOCIATORS\s+OF\s+\{Win32_Group\.Domain=" + Quoted + ",Name=" + Quoted
				+ @"\}\s+WHERE\s+ResultClass\s*=\s*Win32_UserAccount\s+AssocClass\s*=\s*Win32_GroupUser\s*$", RegexOptions.IgnoreCase);
			if (!m.Success) throw new ManagementException("Invalid class");
			string domain = Unescape(m.Groups[1].Value), name = Unescape(m.Groups[2].Value);
			string[] group = Read("/etc/group").FirstOrDefault(g => g[0] == name);
			if (group == null || !domain.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase)) throw new ManagementException("Not found");
			IEnumerable<string> users = group[3].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
				.Concat(Read("/etc/passwd").Where(p => p[3] == group[2]).Select(p => p[0]));
			foreach (string user in users.Distinct()) yield return new ManagementObject(domain, user);
		}

		static string Unescape(string s) { return Regex.Replace(s, @"\\(.)", "$1"); }

		static IEnumerable<string[]> Read(string file)
		{
			return File.ReadAllLines(file).Select(l => l.Split(':')).Where(f => f.Length >= 4);
		}
	}
}
