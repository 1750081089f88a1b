/*
 * Holds one key-value pair of a license, both empty strings when built without arguments.
 */
using System;

namespace LicenseCare 
{
	public class LicenseField 
	{
		public string Key;
		public string Value;

		public LicenseField() 
		{
			this.Key = String.Empty;
			this.Value = String.Empty;
		}

		public LicenseField(string Key, string Value) 
		{
			this.Key = Key;
			this.Value = Value;
		}

	}
}
