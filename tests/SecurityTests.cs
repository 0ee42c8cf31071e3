/*
 * Checks that the masked number and bool types behave like the plain values they wrap, that a
 * changed stored value is counted, and that the SHA-1 and RSA receipt helpers match the platform's
 * own cryptography.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Xunit;

public class SecurityTests
{
	[Fact]
	public void MaskedNumbersKeepTheirValueThroughArithmeticComparisonAndSet()
	{
		Xint coins = 10;
		coins += 5;
		coins++;
		Assert.Equal(16, (int)coins);
		Assert.True(coins > 15 && 17 > coins && coins == 16 && coins <= (Xint)16);
		Assert.Equal("16", coins.ToString());
		coins.Set(-3);
		Assert.Equal(-3, coins.Get());

		Xfloat speed = 1.5f;
		speed = speed * 2f;
		speed--;
		Assert.Equal(2f, (float)speed);
		Assert.True(speed < (Xfloat)2.5f && speed >= 2f);

		Xbool dash = false;
		Xbool2 air = new Xbool2(false);
		air.Set(true);
		Assert.True(air == true && !dash && air.Get());
	}

	[Fact]
	public void TamperedMaskedValueIsCounted()
	{
		Xint life = 5;
		int before = SecurityNumber.errorCount;
		// Flipping one bit of the stored form still reads back as 5, but the read adds exactly one
		// to the shared error counter.
		life._encValue ^= 1;
		Assert.Equal(5, (int)life);
		Assert.Equal(before + 1, SecurityNumber.errorCount);
	}

	[Fact]
	public void ShaStringIsLowerHexSha1()
	{
		Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", SecurityData.SHAstring("abc"));
	}

	[Fact]
	public void PurchaseSignatureIsCheckedAgainstThePublicKey()
	{
		using (RSA rsa = RSA.Create(2048))
		{
			string publicKey = Convert.ToBase64String(rsa.ExportSubjectPublicKeyInfo());
			string receipt = "{\"productId\":\"gold_100\"}";
			// Signs the receipt's ASCII bytes with SHA-1 and PKCS#1 v1.5 padding, so
			// verifyPurchase must check that same scheme.
			string signature = Convert.ToBase64String(rsa.SignData(Encoding.ASCII.GetBytes(receipt), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1));

			Assert.True(SecurityData.verifyPurchase(publicKey, receipt, signature));
			// Changing one receipt field breaks the match with the unchanged signature.
			Assert.False(SecurityData.verifyPurchase(publicKey, receipt.Replace("100", "999"), signature));
		}
	}
}
