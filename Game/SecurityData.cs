/*
 * Provides the client's symmetric and signature helpers. Encrypt and Decrypt form a pair sharing
 * the static keyCode. Encrypt creates that key on first use, and both methods add or subtract it
 * byte by byte over UTF-16 text, with a byte sum carried alongside to detect a changed value.
 * EncryptData and DecryptData wrap TripleDES with Base64 text, SHAstring gives a hex SHA-1 digest,
 * and verifyPurchase checks an RSA SHA-1 signature against a Base64 public key.
 */
using System;
using System.Text;
using System.IO;

using System.Security.Cryptography;

using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Utilities.IO.Pem;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Crypto.Parameters;

public class SecurityData
{
	/// <summary>
	/// One key per process, set lazily by the public Encrypt and only read by Decrypt, so Decrypt
	/// relies on Encrypt having run first.
	/// </summary>
	static string keyCode;

	public static string MakeCode ()
	{
		// 가변대소문자 8자리 설정 
		
		StringBuilder sb = new StringBuilder();
		RNGCryptoServiceProvider rd = new RNGCryptoServiceProvider();
		byte[] rb = new byte[1];
		
		for(int i = 0 ; i < 8 ; i++){
			rd.GetBytes(rb);
			// Each random byte maps to character codes 65 through 116 (52 values); for example,
			// byte 200 gives 200 % 52 = 44, so code 109, which is 'm'.
			char _ch = Convert.ToChar(65 + rb[0] % 52);
			sb.Append(_ch);
		}
		return sb.ToString();
	}
	
	// 암호화
	public static byte[] Encrypt(string inStr, ref int sum)
	{
		if (keyCode == null) {
			keyCode = SecurityData.MakeCode();
		}
		return SecurityData.Encrypt(inStr, keyCode, ref sum);
	}
	
	// 키 변경 인터페이스
	private static byte[] Encrypt(string str, string key, ref int sum) 
	{
		byte[] keyByte = SecurityData.ConvertStringToByteArray(key);
		sum = 0;
		byte[] data = SecurityData.ConvertStringToByteArray(str);
		byte[] result = new byte[data.Length];

		// Key bytes repeat via i % keyByte.Length, and an eight-char key gives 16 UTF-16 bytes.
		// sum adds the plain bytes, so "12" (bytes 49,0,50,0) gives 99. Plain byte 200 with key
		// byte 100 is stored as 300 % 256 = 44.
		for (int i = 0; i != data.Length; ++i) {
			byte bi = data[i];
			sum += (int)bi;
			result[i] = (byte)(((int)bi + (int)keyByte[i % keyByte.Length]) % 256);
		}
		return result;
	}
	
	// 복호화
	public static string Decrypt (byte[] inByte, int sum)
	{
		return SecurityData.Decrypt(inByte, keyCode, sum);
	}

	// 키 변경 인터페이스
	private static string Decrypt(byte[] inByte, string key, int sum)
	{
		byte[] keyByte = SecurityData.ConvertStringToByteArray(key);
		int verify = 0;
		byte[] result = new byte[inByte.Length];
		for (int i = 0; i != inByte.Length; ++i)
		{
			byte bi = inByte[i];
			// Adding 256 keeps the value non-negative: stored 44 with key byte 100 gives (44 + 256
			// - 100) % 256 = 200, the original byte.
			result[i] = (byte)((bi + 256 - keyByte[i % keyByte.Length]) % 256);
			verify += result[i];
		}
		// A sum mismatch returns "0" rather than throwing, so callers that parse the result read
		// zero.
		if (sum != verify)return "0";
		return SecurityData.ConvertByteArrayToString(result);
	}

	public static string EncryptData(string str, string key, string iv)
	{
		// Key, IV and text are ASCII bytes. TripleDES accepts only 16- or 24-byte keys and an
		// 8-byte IV, so other lengths make the Key or IV setter throw. The output is PKCS7-padded
		// CBC ciphertext in Base64.
		byte[] keyArray = System.Text.Encoding.ASCII.GetBytes(key);
		byte[] ivArray = System.Text.Encoding.ASCII.GetBytes(iv);
		byte[] toEncryptArray = System.Text.Encoding.ASCII.GetBytes(str);
		byte[] resultArray = new byte[0];
		
		TripleDES tdes = TripleDES.Create();
		tdes.IV = ivArray;
		tdes.Key = keyArray;
		tdes.Mode = CipherMode.CBC;
		ICryptoTransform cTransform = tdes.CreateEncryptor();
		resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
		
		return Convert.ToBase64String(resultArray);
	}
	
	public static string DecryptData(string str, string key, string iv)
	{
		string result = string.Empty;
		
		byte[] resultArray = null;
		MemoryStream memStream = null;
		TripleDESCryptoServiceProvider tdes = null;
		CryptoStream crptStream = null;
		ICryptoTransform decryptor = null;
		StreamReader decryptReader = null;
		
		try
		{
			resultArray = System.Convert.FromBase64String(str);
			memStream = new MemoryStream(resultArray, 0, resultArray.Length);
			
			tdes = new TripleDESCryptoServiceProvider();
			decryptor = tdes.CreateDecryptor(SecurityData.ConvertStringToByteArrayA(key), SecurityData.ConvertStringToByteArrayA(iv));
			crptStream = new CryptoStream(memStream, decryptor, CryptoStreamMode.Read);
			// StreamReader decodes as UTF-8, which gives the same text as ASCII for the input
			// EncryptData accepts.
			decryptReader = new StreamReader(crptStream);
			
			result = decryptReader.ReadToEnd();
		}
		catch (Exception)
		{
		}
		finally
		{
			if (decryptReader != null)
			{
				decryptReader.Close();
				decryptReader = null;
			}
			if (crptStream != null)
			{
				crptStream.Clear();
				crptStream = null;
			}
			if (decryptor != null)
			{
				decryptor.Dispose();
				decryptor = null;
			}
			if (tdes != null)
			{
				tdes.Clear();
				tdes = null;
			}
			if (memStream != null)
			{
				memStream.Close();
				memStream = null;
			}
		}

		return result;
	}

	// unicode (hangle)
	static byte[] ConvertStringToByteArray(string s)
	{
		// UnicodeEncoding defaults to little-endian UTF-16: two bytes per char, with no byte-order
		// mark from GetBytes.
		UnicodeEncoding encoding = new UnicodeEncoding();
		return encoding.GetBytes(s);
	}

	static string ConvertByteArrayToString(byte[] b)
	{
		UnicodeEncoding encoding = new UnicodeEncoding();
		return encoding.GetString(b, 0, b.Length);
	}

	// Ascii 
	static byte[] ConvertStringToByteArrayA(string s)
	{
		ASCIIEncoding encoding = new ASCIIEncoding();
		return encoding.GetBytes(s);
	}
	
	static string ConvertByteArrayToStringA(byte[] b)
	{
		ASCIIEncoding encoding = new ASCIIEncoding();
		return encoding.GetString(b, 0, b.Length);
	}

	// base64
	static byte[] ConvertStringToByteArrayB(string s)
	{
		return System.Convert.FromBase64String(s);
	}
	
	static string ConvertByteArrayToStringB(byte[] b)
	{
		return System.Convert.ToBase64String(b);
	}
	
	public static string SHAstring(string str)
	{
		UTF8Encoding encoding = new UTF8Encoding();
		byte[] data = encoding.GetBytes(str);
		
		System.Security.Cryptography.SHA1 sha1 = 
			new System.Security.Cryptography.SHA1CryptoServiceProvider();
		byte[] hash = sha1.ComputeHash(data);
		
		// Yields 40 lowercase hex characters with the hyphens from BitConverter removed.
		return BitConverter.ToString(hash).Replace("-", string.Empty).ToLower();
	}

	public static bool verifyPurchase(String publicKey_64, String signedData, String signature)
	{
		RsaKeyParameters key = (RsaKeyParameters)Org.BouncyCastle.Security.PublicKeyFactory.CreateKey(System.Convert.FromBase64String(publicKey_64));

		byte[] exponentBytes = key.Exponent.ToByteArray();	
		byte[] modulusBytes = key.Modulus.ToByteArray ();
		int i = 0;
		// BigInteger.ToByteArray is big-endian two's complement and can prefix a zero sign byte.
		// Leading zeros are skipped so that Modulus holds only the unsigned magnitude
		// RSAParameters expects.
		for(; i < modulusBytes.Length; i++){
			if(modulusBytes [i] == 0){
				
			}else{
				break;
			}
		}
		byte[] modulusBytes_ = new byte[modulusBytes.Length - i];
		Array.Copy (modulusBytes, i, modulusBytes_, 0, modulusBytes.Length - i);

		RSAParameters rsap = new RSAParameters();
		rsap.Modulus =	modulusBytes_;
		rsap.Exponent = exponentBytes;

		RSACryptoServiceProvider rsaCSP = new RSACryptoServiceProvider();
		rsaCSP.ImportParameters(rsap);

		// VerifyData hashes the ASCII bytes of signedData with SHA-1 and checks the Base64
		// signature using PKCS#1 v1.5 padding. A mismatch returns false, while malformed Base64
		// throws.
		bool result = rsaCSP.VerifyData(Encoding.ASCII.GetBytes(signedData), "SHA1", Convert.FromBase64String(signature));

		return result;
	}
}
