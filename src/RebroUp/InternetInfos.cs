/*
 * Keeps proxy settings and a per-install GUID in a UTF-8 text file with one "<Key>value" line per
 * setting, and turns those settings into an IWebProxy. The constructor loads the file at once.
 * Load parses the known keys and gathers every other non-empty line into Line. Whenever the file
 * is missing, unreadable or has no GUID, Load ends by calling Save, which creates a GUID and
 * writes it. Save writes every field back in a fixed order, followed by Line, and stores the
 * password encrypted through CodeLock, which Load reverses.
 */
using System;
using System.IO;
using System.Text;
using System.Net;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

namespace RebroUp
{
	/// <summary>
	/// インターネット情報クラス
	/// </summary>
	public class InternetInfos
	{
		//フォルダ
		private string path;

		public bool IsProxy;
		public string ProxyType;// Not Use, Auto, Other
		public string ProxyAddress;
		public string ProxyPort;
		public string ProxyUserName;
		public string ProxyUserPswd;
		public string ProxyScript;

		public string GUID;	//個体番号

		/// <summary>
		/// Collects each unrecognized non-empty line followed by "\n", so Save can write them back
		/// after the known keys.
		/// </summary>
		public string Line;	//行情報

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="folder"></param>
		public InternetInfos(string folder)
		{
			this.path = folder;
			this.Load();
		}

		/// <summary>
		/// 情報をファイルから読込
		/// </summary>
		public void Load()
		{
			// A missing file skips parsing and falls through to Save, which creates the file.
			if (File.Exists(this.path))
			{
				StreamReader sr = null;
				try
				{
					sr = new StreamReader(this.path, Encoding.UTF8);
					while (sr.Peek() >= 0)
					{
						string line = sr.ReadLine();
						// Blank lines are dropped here, so they never reach Line.
						if (string.IsNullOrEmpty(line)) { continue; }

						if (line.StartsWith("<IsProxy>"))
						{
							IsProxy = (GetVal(line, "<IsProxy>") == "true");
						}
						else if (line.StartsWith("<ProxyType>"))
						{
							ProxyType = GetVal(line, "<ProxyType>");
						}
						else if (line.StartsWith("<ProxyAddress>"))
						{
							ProxyAddress = GetVal(line, "<ProxyAddress>");
						}
						else if (line.StartsWith("<ProxyPort>"))
						{
							ProxyPort = GetVal(line, "<ProxyPort>");
						}
						else if (line.StartsWith("<ProxyUserName>"))
						{
							ProxyUserName = GetVal(line, "<ProxyUserName>");
						}
						else if (line.StartsWith("<ProxyUserPswd>"))
						{
							// The file holds the password as Base64 ciphertext; CodeLock with
							// false turns it back into plain text.
							ProxyUserPswd = CodeLock(GetVal(line, "<ProxyUserPswd>"), false);
						}
						else if (line.StartsWith("<ProxyScript>"))
						{
							ProxyScript = GetVal(line, "<ProxyScript>");
						}
						else if (line.StartsWith("<GUID>"))
						{
							GUID = GetVal(line, "<GUID>");
						}
						else
						{
							Line += line + "\n";
						}
					}
					sr.Close();
					sr = null;

					//なければ保存
					if (!string.IsNullOrEmpty(this.GUID)) { return; }
				}
				catch (Exception ex)
				{
					// After any exception the reader is closed and control falls through to Save,
					// which rewrites the file from the fields read before the failure.
					if (sr != null) { sr.Close(); }
					string msg = ex.Message;
				}
			}

			this.Save();
		}

		/// <summary>
		/// 情報をファイルに保存
		/// </summary>
		public void Save()
		{
			try
			{
				//なければ作成
				if (string.IsNullOrEmpty(GUID))
				{
					// The "N" format gives 32 hex digits with no hyphens.
					GUID = Guid.NewGuid().ToString("N");
				}

				StreamWriter sw = new StreamWriter(this.path,false,Encoding.UTF8);
				sw.WriteLine("<IsProxy>" + ((IsProxy) ? ("true") : ("false")));
				sw.WriteLine("<ProxyType>" + ProxyType);
				sw.WriteLine("<ProxyAddress>" + ProxyAddress);
				sw.WriteLine("<ProxyPort>" + ProxyPort);
				sw.WriteLine("<ProxyUserName>" + ProxyUserName);
				sw.WriteLine("<ProxyUserPswd>" + CodeLock(ProxyUserPswd,true));
				sw.WriteLine("<ProxyScript>" + ProxyScript);
				sw.WriteLine("<GUID>" + GUID);
				// WriteLine adds one more line break after the final "\n" of Line; the blank line
				// this leaves is skipped by Load on the next read.
				sw.WriteLine(Line);
				sw.Close();
				sw = null;
			}
			catch (Exception ex)
			{
				string msg = ex.Message;
			}
		}

		/// <summary>
		/// プロキシを取得
		/// </summary>
		/// <returns></returns>
		public IWebProxy GetProxy()
		{
			IWebProxy proxy = null;
			if (IsProxy)
			{
				// "0" uses the system proxy, "1" uses the address and port, and "2" runs the
				// auto-config script at ProxyScript. Any other value, or IsProxy false, returns null.
				if (ProxyType == "0")
				{
					proxy = WebRequest.GetSystemWebProxy();
				}
				else if (ProxyType == "1")
				{
					if (!string.IsNullOrEmpty(ProxyAddress))
					{
						string url = ProxyAddress;
						// For example, ProxyAddress "host" and ProxyPort "8080" give "host:8080";
						// with no port the address is used alone.
						if (!string.IsNullOrEmpty(ProxyPort))
						{
							url += ":" + ProxyPort;
						}
						proxy = new WebProxy(url);
						// Credentials are set only when a user name is given; the password may
						// still be empty.
						if (!string.IsNullOrEmpty(ProxyUserName))
						{
							proxy.Credentials = new NetworkCredential(ProxyUserName, ProxyUserPswd);
						}
					}
				}
				else if (ProxyType == "2")
				{
					proxy = new ScriptWebProxy(ProxyScript);
				}
			}
			return proxy;
		}

		/// <summary>
		/// キーを除いた値を取得
		/// </summary>
		/// <param name="line"></param>
		/// <param name="key"></param>
		/// <returns></returns>
		private string GetVal(string line,string key)
		{
			// Returns everything after the key prefix; callers have already matched the key with
			// StartsWith.
			return line.Substring(key.Length);
		}

		/// <summary>
		/// 暗号化
		/// </summary>
		/// <param name="str">対象文字列</param>
		/// <param name="enc">暗号化:true, 復号化:false</param>
		/// <returns>処理後文字列</returns>
		private string CodeLock(string str,bool enc)
		{
			// Null or empty input gives an empty string in both directions, so an unset password
			// is saved as an empty value and read back as empty.
			if (string.IsNullOrEmpty(str)) { return ""; }

			RijndaelManaged rijndael;
			byte[] salt = Encoding.UTF8.GetBytes("SALT_PLACEHOLDER");
			Rfc2898DeriveBytes password;
			password = new Rfc2898DeriveBytes("PASSWORD_PLACEHOLDER", salt);
			password.IterationCount = 1000;
			rijndael = new RijndaelManaged();
			// Key and IV come from one PBKDF2 stream with 1000 iterations. With the
			// RijndaelManaged defaults of a 256-bit key and a 128-bit block, the first 32 bytes
			// become the key and the next 16 the IV, so equal inputs always give the same pair and
			// decryption matches encryption.
			rijndael.Key = password.GetBytes(rijndael.KeySize / 8);
			rijndael.IV = password.GetBytes(rijndael.BlockSize / 8);
 
			byte[] data;
			ICryptoTransform cryptoTransform;

			//暗号化
			if (enc){
				data = Encoding.UTF8.GetBytes(str);
				cryptoTransform = rijndael.CreateEncryptor();
			} else {

				//復号化
				data = Convert.FromBase64String(str);
				cryptoTransform = rijndael.CreateDecryptor();
			}

			// The whole buffer is processed in one call, which adds or strips the default PKCS7
			// padding.
			byte[] res = cryptoTransform.TransformFinalBlock(data, 0, data.Length);

			// Encrypted bytes are stored as Base64 so they fit on one text line.
			return (enc) ? (Convert.ToBase64String(res)) : (Encoding.UTF8.GetString(res));
		}
	}
}
