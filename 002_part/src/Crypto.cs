/*
 * Derives a 32-byte session key by ECDH agreement with a server's Base64-encoded EC public key,
 * then uses that key to AES-encrypt and decrypt UTF-8 strings. CalcSessionKey has to run first:
 * its result is the sessionKey that EncryptWithAES and DecryptWithAES take, and it hands the
 * freshly generated client key pair back through keyTemp. A message is laid out as a 4-byte header
 * {0,0,0,1}, then the IV encrypted as one AES-ECB block, then the AES-CBC body with PKCS7 padding.
 * EncryptWithAES returns raw bytes, while DecryptWithAES expects Base64 text of the same layout.
 */
using System.Security.Cryptography;
using System;
using UnityEngine;

using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Nist;

using Org.BouncyCastle.Math;

using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Utilities.IO;
using Org.BouncyCastle.Utilities.IO.Pem;
using Org.BouncyCastle.Utilities.Encoders;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Agreement;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Digests;


public class Crypto
{

    /// <summary>
    /// Shared generator that supplies the per-message IV in EncryptWithAES.
    /// </summary>
    private SecureRandom sr = new Org.BouncyCastle.Security.SecureRandom();   //設定亂數

    public Crypto()
	{

	}
	public byte[] CalcSessionKey(string publicKeyFromServer, ref AsymmetricCipherKeyPair keyTemp)
	{
	
        //轉換 server的公開編碼
		byte[] byteServerPublicKey = Convert.FromBase64String(publicKeyFromServer);

		AsymmetricKeyParameter akpPK = PublicKeyFactory.CreateKey(byteServerPublicKey);

		// Throws InvalidCastException if the server key is not an EC key.
		ECPublicKeyParameters pkGotFromServer = (ECPublicKeyParameters)akpPK;


        // Byte length of one field element, rounded up from bits: a 256-bit field gives (256+7)/8
        // = 32, and a 521-bit field gives 66.
        int basePointLenByte = (pkGotFromServer.Parameters.G.X.FieldSize + 7) / 8;
        //產生我方生成的Public 和 Private Key

        IAsymmetricCipherKeyPairGenerator g = GeneratorUtilities.GetKeyPairGenerator("ECDH");

		// Generating on the server key's own domain parameters puts both keys on the same curve,
		// which the agreement below requires.
		g.Init(new ECKeyGenerationParameters(pkGotFromServer.Parameters, new SecureRandom()));

		AsymmetricCipherKeyPair keyClient = g.GenerateKeyPair();

        // The caller gets the whole pair, so the public half can be sent to the server; the
        // private half is used here for the agreement.
        keyTemp = keyClient;  //將初始化後的key傳出去
        //我方的綁定金鑰, 用來轉換為 shared secret

        IBasicAgreement aKeyAggre = new ECDHBasicAgreement();


        //設定我方的Private Key 

        aKeyAggre.Init(keyClient.Private);


        BigInteger bigSharedSecret = aKeyAggre.CalculateAgreement(pkGotFromServer);


        //產生需要map成固定32 bytes 的 array 去算出 session key.
        Sha256Digest SHA256 = new Sha256Digest();

        // ToByteArray is signed big-endian, so it may carry an extra leading zero byte or be
        // shorter than the field. For a 32-byte field, 33 bytes drop their first byte, and 31
        // bytes are right-aligned at offset 1 behind a zero byte.
        byte[] byMacKey = bigSharedSecret.ToByteArray();
        byte[] byMacKey2 = new byte[basePointLenByte];
        if (byMacKey.Length > basePointLenByte)
        {
            Array.Copy(byMacKey, (byMacKey.Length - basePointLenByte), byMacKey2, 0, basePointLenByte);
        }
        else if (byMacKey.Length < basePointLenByte)
        {
            Array.Copy(byMacKey, 0, byMacKey2, basePointLenByte - byMacKey.Length, byMacKey.Length);
        }
        else
        {
            byMacKey2 = byMacKey;
        }

        

        //將mac key 放入 input array char
        byte[] ReturnArrayChar = new byte[32];
        // Hashing the fixed-length secret with SHA-256 always yields 32 bytes, a key of AES-256
        // size.
        SHA256.BlockUpdate(byMacKey2, 0, byMacKey2.Length);
        SHA256.DoFinal(ReturnArrayChar, 0);  //固定32個 Bytes

        return (ReturnArrayChar);
    }

    public byte[] EncryptWithAES(string plain, byte[] sessionKey)
	{
		byte[] bytesPlain = System.Text.Encoding.UTF8.GetBytes(plain);

		KeyParameter key = new KeyParameter(sessionKey);
        // a fresh random iv for each encryption,
        //otherwise: same plain, sessionkey -> same cipher and an attacker could just collect and compare incrementally...

        byte[] bytesRandom = new byte[16];
        sr.NextBytes(bytesRandom);

        // The random IV is sent encrypted as a single ECB block; being exactly 16 bytes, it needs
        // no padding.
        IBufferedCipher ecb = CipherUtilities.GetCipher("AES/ECB/NOPADDING");
		
		ecb.Init(true, key);        
		
		byte[] bytesCipher_One = ecb.DoFinal(bytesRandom);

		ICipherParameters ivAndKey = new ParametersWithIV(key, bytesRandom);
		IBlockCipherPadding padding = new Pkcs7Padding();
		BufferedBlockCipher cipher = new PaddedBufferedBlockCipher(new CbcBlockCipher(new AesEngine()),padding);
    	

    	cipher.Init(true, ivAndKey);

      
        
        // PKCS7 always adds 1 to 16 bytes, so a 20-byte plaintext becomes 32 bytes and the whole
        // result is 4 + 16 + 32 = 52 bytes.
        byte[] bytesCipher_Two = cipher.DoFinal(bytesPlain);
        
        byte[] bytesResult = new byte[4 + bytesCipher_One.Length + bytesCipher_Two.Length];


        // Header bytes; DecryptWithAES skips them without checking their value.
        Buffer.BlockCopy(new byte[] { 0, 0, 0, 1 }, 0, bytesResult, 0, 4);
        Buffer.BlockCopy(bytesCipher_One, 0, bytesResult, 4, bytesCipher_One.Length);
        Buffer.BlockCopy(bytesCipher_Two, 0, bytesResult, 4+ bytesCipher_One.Length, bytesCipher_Two.Length);
        return bytesResult;        
	}

	public string DecryptWithAES(string sEncrypted, byte[] sessionKey)
	{
		byte[] bytesEncrypted = Convert.FromBase64String(sEncrypted);
		
		var key = new KeyParameter(sessionKey);

		//iv
		IBufferedCipher ecb = CipherUtilities.GetCipher("AES/ECB/NOPADDING");
		
		ecb.Init(false, key);        
		
		// Bytes 4 to 19 hold the encrypted IV, and one ECB decryption of that block recovers it.
		byte[] bytesIV = ecb.DoFinal(bytesEncrypted,4,16);
		
		//body
		var ivAndKey = new ParametersWithIV(key, bytesIV);

        IBlockCipherPadding padding = new Pkcs7Padding();
		BufferedBlockCipher cipher = new PaddedBufferedBlockCipher(new CbcBlockCipher(new AesEngine()),padding);
    	
    	cipher.Reset();
    	cipher.Init(false, ivAndKey);
        // The body starts at offset 20, after the 4-byte header and the 16-byte IV block. A wrong
        // key or corrupted data usually shows up here as a padding exception.
        byte[] bytesPlain = cipher.DoFinal(bytesEncrypted,20,bytesEncrypted.Length-20);
        
		return System.Text.Encoding.UTF8.GetString(bytesPlain);
	}
}
