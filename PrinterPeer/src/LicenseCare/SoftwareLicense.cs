/*
 * Models an XML-serialized license: a signature string and an initially empty list of LicenseField
 * entries.
 */
using System;
using System.Collections;
using System.Xml; 
using System.Xml.Serialization;

namespace LicenseCare 
{
	[XmlRoot("SoftwareLicense")]
	[XmlInclude(typeof(LicenseField))]
	public class SoftwareLicense 
	{
		[XmlElement(typeof(string))]
		public string Signature;

		[XmlArrayItem(typeof(LicenseField))]
		public ArrayList Fields;
		
		/// <summary>
		/// Returns the first field whose key matches exactly; a missing key throws instead of
		/// returning null.
		/// </summary>
		public string GetValueByKey(string Key) 
		{
			foreach(LicenseField LF in this.Fields) 
			{
				if (Key == LF.Key) 
				{
					return LF.Value;
				}
			}
			throw new Exception("Key " + Key + " does not exist in the license.");
		}

		public SoftwareLicense()
		{
			this.Fields = new ArrayList();
			this.Signature = String.Empty;
		}
	}
}
