using System;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Management;
using Microsoft.Win32;

using System.IO;

namespace LicenseCare 
{
	/// <summary>
	/// Checks the validity of the license. 
	/// </summary>
	public class LicenseChecker
	{
		private string LicenseFile;
		private string DSAParameters;
		
		private string LicenseRSAParameters_Placeholder_Unused = null;

		private string LicenseRegistryPath = 
			@"SOFTWARE\Microsoft\Windows\CurrentVersion";

		private string FirstRunRegistryKey = "ThreadLocalStorageID";
		private string LastSeenDateRegistryKey = 
			"ThreadLocalStorageSize";

		private string LicenseRSAParameters = "RSA_KEY_XML_PLACEHOLDER";

		public LicenseChecker(string LicenseFile, string DSAParameters)
		{
			this.LicenseFile = LicenseFile; 
			this.DSAParameters = DSAParameters;
            
			// The whole check runs once here, so RunAllowed and Reason stay fixed for the life of
			// this instance.
			_RunAllowed = CheckApplicationAuthorization(out this._Reason);
		}

		private bool CheckApplicationAuthorization(out LicenseReason Reason)
		{
			// Check the license file
			try 
			{
				// Any failure to open or deserialize the file, including malformed XML, is
				// reported as Missing.
				_License = this.ReadLicense();
			} 
			catch(Exception) 
			{
				Reason = LicenseReason.Missing;
				return false;
			}
			
			// The signature is checked before any field is acted on, so MachineSpecific and
			// ValidForDays are only trusted once signed.
			if (this.CheckLicense() == false) 
			{
				Reason = LicenseReason.Invalid;
				return false;
			}

			// This must come before SetLastSeenDate. Otherwise the stored date would already be
			// today and the comparison could never find it later than now.
			if (IsClockUnwound()) 
			{
				Reason = LicenseReason.Clock;
				return false;
			}

			// Now set the LastSeen date to today
			SetLastSeenDate();

			// If we reach this point, we know we have a valid license
			// The license has several key-value fields, we need to check each of them
			// and see what the checks are to allow running the application
						
			foreach (LicenseField LF in License.Fields) 
			{
				// Only these two keys have an effect. A license without ValidForDays never expires
				// here.
				switch(LF.Key) 
				{
					case "MachineSpecific" :
						if (LF.Value != GetMachineSpecificData()) 
						{
							Reason = LicenseReason.InvalidForThisMachine;
							return false;
						}
						break;
					case "ValidForDays" :
						// Example: ValidForDays 30 with 30 days elapsed gives 0, which is Expired,
						// so day 29 is the last allowed day. The first-run date is only written
						// when this case is reached.
						if (Convert.ToInt32(LF.Value) - GetDaysFromFirstRun() <= 0) 
						{
							Reason = LicenseReason.Expired;
							return false;
						}
						break;
				}
			}

			Reason = LicenseReason.OK;
			return true;
		}	

		/// <summary>
		/// Takes the license and verifies that nothing's been changed
		/// at least not since the DSAParameters file has been generated.
		/// 
		/// Also verifies that nothing's been changed in the signing
		/// private key.
		/// 
		/// To do this, compute a hash of the concatenated KVPs in the LicenseFields
		/// that we are checking. Then compare that hash with the one computed from
		/// the Signature using the public key contained in the DSAParameters.
		/// If the private key that was used to sign the file does not match this DSAParameters
		/// the signature will not verify and we shall assume that the file has been tampered
		/// with. Otherwise we assume that the file is fine and accept it.
		/// 
		/// </summary>
		/// <returns>true if the license is OK, false if license has been tampered with or is invalid</returns>
		private bool CheckLicense() 
		{                        
			string KVPsToCheck = string.Empty;
			
			foreach(LicenseField LF in _License.Fields) 
			{
				// Pairs are joined in list order with nothing between them, so the signer must
				// build the same UTF-16 string from the fields in the same order.
				KVPsToCheck += LF.Key + "<=>" + LF.Value;
			}
                
			UnicodeEncoding UE = new UnicodeEncoding();
			
			SHA1 SHA = new SHA1CryptoServiceProvider();                        
			byte[] KVPsToCheckHash = SHA.ComputeHash( UE.GetBytes( KVPsToCheck ) );
                        
			// The signature holds two 20-byte halves, so Signature is expected as 80 hex digits,
			// two per byte.
			byte[] SignatureHash = new byte[40]; // a DSA signature is 40 bytes

			int j=0;
			for(int i = 0; i < _License.Signature.Length; i+=2) 
			{
				String s = _License.Signature.Substring(i, 2);
				SignatureHash[j++] = Convert.ToByte(s, 16);
			} 

			// Set up the DSAParameters using the pub key
			DSACryptoServiceProvider DSACrypto = new DSACryptoServiceProvider();
			// DSAParameters is the XML key, and verification needs only its public part.
			DSACrypto.FromXmlString(DSAParameters);
			
			DSASignatureDeformatter DSAVerify = new DSASignatureDeformatter(DSACrypto);
			DSAVerify.SetHashAlgorithm("SHA1");
                              
			return DSAVerify.VerifySignature(KVPsToCheckHash, SignatureHash);
		}

		private SoftwareLicense ReadLicense() 
		{
			TextReader TR = new StreamReader(this.LicenseFile);
			XmlSerializer XS = new XmlSerializer(typeof(SoftwareLicense));
			SoftwareLicense SL = (SoftwareLicense) XS.Deserialize(TR);
			TR.Close();
			TR = null;
			return SL;
		}

		/// <summary>
		/// Returns 40 uppercase hex digits from the 20-byte SHA-1. The license value must match
		/// exactly, case included.
		/// </summary>
		public static string GetMachineSpecificData() 
		{
			String MachineSpecific = string.Empty;

			MachineSpecific = LicenseChecker.GetMachineSpecificString();

			UnicodeEncoding UE = new UnicodeEncoding();

			SHA1 SHA = new SHA1CryptoServiceProvider();                        
			byte[] MachineSpecificHash = SHA.ComputeHash( UE.GetBytes( MachineSpecific ) );
			
			MachineSpecific = string.Empty;
			for(int i = 0; i < MachineSpecificHash.Length; i++) 
			{
				string hexString = Convert.ToString(MachineSpecificHash[i], 16).ToUpper();
				// Pads single digits, so 0x0A gives "0A" rather than "A" and every byte takes two
				// characters.
				if (hexString.Length == 1) 
				{
					hexString = "0" + hexString;
				}

				MachineSpecific += hexString;
			}            

			return MachineSpecific;
		}

		private DateTime GetFirstRunDate() 
		{
			return GetEncodedDate(FirstRunRegistryKey);
		}

		private DateTime GetLastSeenDate() 
		{
			return GetEncodedDate(LastSeenDateRegistryKey);
		}

		/// <summary>
		/// Obtains and decrypts the encoded date from the registry.
		/// </summary>
		/// <param name="RegistryKey">key to look up</param>
		/// <returns>the decrypted DateTime object</returns>
		private DateTime GetEncodedDate(string RegistryKey) 
		{
			UnicodeEncoding ByteConverter = new UnicodeEncoding();
			RegistryKey FirstRunKey = Registry.LocalMachine.CreateSubKey(LicenseRegistryPath);
			
			byte[] EncryptedDateString = (byte[])FirstRunKey.GetValue(RegistryKey);
			FirstRunKey.Close();

			// A missing value throws, and callers treat any exception as "not yet recorded".
			if (EncryptedDateString == null) 
			{
				throw new Exception();
			}
			
			RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
			RSA.FromXmlString(LicenseRSAParameters);

			byte[] DecryptedDateString = null;
			try 
			{
				// Decryption needs the private key in LicenseRSAParameters. The false flag selects
				// PKCS#1 v1.5 padding, matching SetEncodedDate.
				DecryptedDateString = RSA.Decrypt(EncryptedDateString, false);
			} 
			catch(Exception)
			{
				throw;
			}

			string DecodedDate = ByteConverter.GetString(DecryptedDateString);

			DateTime DecodedFirstRunDate = Convert.ToDateTime(DecodedDate);

			return DecodedFirstRunDate;
		}

		private void SetFirstRunDate() 
		{
			SetEncodedDate(DateTime.Now, FirstRunRegistryKey);
		}

		private void SetLastSeenDate() 
		{
			SetEncodedDate(DateTime.Now, LastSeenDateRegistryKey);
		}

		private void SetEncodedDate(DateTime DateToSet, string RegistryKey) 
		{
			UnicodeEncoding ByteConverter = new UnicodeEncoding();
			// Only the date is stored, in the current culture's short format. GetEncodedDate
			// parses it with the current culture, so both must agree.
			byte[] ByteDate = ByteConverter.GetBytes(DateToSet.Date.ToShortDateString());
			
			RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
			RSA.FromXmlString(LicenseRSAParameters); 

			byte[] EncrDate =  RSA.Encrypt(ByteDate, false);

			RegistryKey FirstRunKey = Registry.LocalMachine.CreateSubKey(LicenseRegistryPath);
			FirstRunKey.SetValue(RegistryKey, EncrDate);
			FirstRunKey.Close();
		}

		// Returns the days that have passed since FirstRun
		public int GetDaysFromFirstRun() 
		{
			DateTime FirstRun = DateTime.MinValue;
			
			try 
			{
				FirstRun = GetFirstRunDate();
			} 
			catch(Exception) 
			{
				// First run registry key does not exist, so this is the first time
				// we're running. Hence, set it!
				SetFirstRunDate();
				// Now still has its time of day. Today's midnight minus it is under one day
				// negative, for example -0.6, and the int cast truncates that to 0.
				FirstRun = DateTime.Now;
			}

			// Stored dates are midnight, so this counts whole days. First run on the 1st and today
			// the 4th gives 3.
			int ElapsedDays = (int)((DateTime.Now.Date - FirstRun).TotalDays);
			return ElapsedDays;
		}

		/// <summary>
		/// Returns the number of days remaining, will be -1 if this is not a time limited license.
		/// </summary>
		/// <returns>number of days remaining</returns>
		public int GetDaysRemaining() 
		{
			// Stays -1 whenever ValidForDays is absent. Reading elapsed days may also write the
			// first-run date.
			int DaysRemaining = -1;
			try 
			{
				DaysRemaining = Convert.ToInt32(License.GetValueByKey("ValidForDays"))
					- GetDaysFromFirstRun();
			} 
			catch
			{
			}
			return DaysRemaining;
		}

		public bool TimeLimitedLicense() 
		{
			bool TimeLimited = true;
			try 
			{
				// Only the key's presence matters. Its value is not used.
				License.GetValueByKey("ValidForDays");
			} 
			catch 
			{
				TimeLimited = false;
			}
			return TimeLimited;
		}

		/// <summary>
		/// Checks to see if the machine's internal clock has been wound back (to reset an expired demo).
		/// Note: Also protects against a user updating the last seen date in the registry since what's 
		/// stored in the registry is encrypted.
		/// </summary>
		/// <returns>true if the clock has been wound back, false otherwise</returns>
		public bool IsClockUnwound() 
		{
			DateTime LastSeenDate = DateTime.MinValue;
			
			try 
			{
				LastSeenDate = GetLastSeenDate();
			} 
			catch(Exception) 
			{
				// Last seen date registry key does not exist, so initialize. 
				SetLastSeenDate();
				LastSeenDate = DateTime.Now;
			}

			// The stored value is midnight of the last seen day, so only a date before that day
			// counts as unwound.
			if (DateTime.Now < LastSeenDate) 
			{
				// clock's been unwound
				return true;
			} 
			else 
			{
				return false;
			}
		}

		

		/// <summary>
		/// The order and format here feed the hash. Changing either alters every machine's value
		/// and voids MachineSpecific licenses.
		/// </summary>
		public static string GetMachineSpecificString() 
		{
			string s = string.Empty;

			ManagementObjectSearcher searcher =
				new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive");
            
			foreach (ManagementObject share in searcher.Get())
			{
				string model = share["Model"].ToString().ToUpper();
				string interfaceType = share["InterfaceType"].ToString().ToUpper();
                
				// Drives with other interface types do not affect the result.
				if (interfaceType == "IDE" || interfaceType == "SCSI")
				{
					s += "[" + model + "]";					
				}
			}
            
			searcher = new ManagementObjectSearcher("SELECT * FROM Win32_BIOS");
            
			foreach (ManagementObject share in searcher.Get())
			{
				// Null properties concatenate as empty text.
				s += "[" + share["ReleaseDate"] + "|" + share["Manufacturer"] + "|" + share["Name"] + "|" + share["SerialNumber"] + "]";
			}

			searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Processor");
            
			foreach (ManagementObject share in searcher.Get())
			{
				s += "[" + share["Name"] + "|" + share["MaxClockSpeed"] + "|" + share["ProcessorId"] + "|" + share["UniqueId"] + "]";
			}

			return s;
		}

		#region attributes
		public SoftwareLicense License 
		{
			get 
			{
				return _License;
			}
		}

		public bool RunAllowed 
		{
			get 
			{
				return this._RunAllowed;
			}
		}

		public LicenseReason Reason
		{
			get 
			{
				return this._Reason;
			}
		}

		private SoftwareLicense _License;
		private bool _RunAllowed;
		private LicenseReason _Reason;
		#endregion
	}
}
