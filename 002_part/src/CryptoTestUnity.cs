/*
 * Runs three self-contained round-trip checks with Bouncy Castle and writes "ok" or "not ok" to
 * the Unity log. The first is ECDSA sign-then-verify on brainpoolp256r1. The second is ECDH
 * agreement between two freshly generated key pairs, in plain and cofactor form. The third is
 * AES-256 in CBC mode with PKCS7 padding, encrypting and then decrypting a short string. The
 * methods share no state and build their own keys and engines, so they can be called in any order.
 */
using System.Linq;
using System.Text;
using System;
using System.Security.Cryptography;
using Org.BouncyCastle.Asn1.TeleTrust;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Crypto.Agreement;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Engines;
using UnityEngine;

public class CryptoTestUnity {

	public CryptoTestUnity() {}


	public void buttonECDSA_Click() {
		// Zu verwendende Kurve, bekanntlich isb p256r1 recommended
		// Alternativ brainpool
		X9ECParameters cp = TeleTrusTNamedCurves.GetByName("brainpoolp256r1");
		// The domain parameters bundle the named curve with its base point G, order N and cofactor
		// H, and both key generation and signing work from them.
		ECDomainParameters ecDomain = new ECDomainParameters(cp.Curve, cp.G, cp.N, cp.H, cp.GetSeed()); 

		// KeyGen
		IAsymmetricCipherKeyPairGenerator keyGen = GeneratorUtilities.GetKeyPairGenerator("ECDSA");
		keyGen.Init(new ECKeyGenerationParameters(ecDomain, new SecureRandom()));
		var keyPair = keyGen.GenerateKeyPair();
		var privParams = keyPair.Private;
		var pubParams = keyPair.Public;

		// Sign-Engine
		var param = new ParametersWithRandom(privParams, new SecureRandom());
		var signerEngine = new ECDsaSigner();
		// Passing true selects signing, and ParametersWithRandom supplies the randomness used for
		// each signature.
		signerEngine.Init(true, param);

		// Hashtest
		var hash= new BigInteger("968236873715988614170569073515315707566766479517").ToByteArray(); 

		// Signieren
		BigInteger[] signature = signerEngine.GenerateSignature(hash);

		// Verify-Engine
		signerEngine.Init(false, pubParams);
		// The same signer object has been re-initialised with false and the public key, so it now
		// verifies; the signature is the pair r = signature[0], s = signature[1].
		if (!signerEngine.VerifySignature(hash, signature[0], signature[1])) {
			Debug.Log("ECDSA not ok");
		} else {
			Debug.Log("ECDSA ok");
		}
	}


	public void buttonECDH_Click()
	{
		// Zu verwendende Kurve, bekanntlich isb p256r1 recommended
		// Alternativ brainpool
		X9ECParameters cp = TeleTrusTNamedCurves.GetByName("brainpoolp256r1");
		ECDomainParameters domainParameters = new ECDomainParameters(cp.Curve, cp.G, cp.N, cp.H, cp.GetSeed()); 

		// KeyGen
		IAsymmetricCipherKeyPairGenerator keyGen = GeneratorUtilities.GetKeyPairGenerator("ECDH");
		keyGen.Init(new ECKeyGenerationParameters(domainParameters, new SecureRandom()));
		AsymmetricCipherKeyPair aliceKeyPair = keyGen.GenerateKeyPair();
		// Both key pairs come from the same generator and curve, which the agreement requires.
		AsymmetricCipherKeyPair bobKeyPair = keyGen.GenerateKeyPair();

		// Agreement-Engines
		IBasicAgreement aliceAgreement = new ECDHBasicAgreement();
		IBasicAgreement bobAgreement = new ECDHBasicAgreement();

		// Standard-Diffie-Hellman (Initiierung mit eigenen privaten Parametern)
		aliceAgreement.Init(aliceKeyPair.Private);
		// Each side starts from its own private key and is then given the other side's public key;
		// a correct exchange gives both sides the same BigInteger.
		bobAgreement.Init(bobKeyPair.Private);

		// Standard-Diffie-Hellman (Agreement)
		BigInteger aliceKey = aliceAgreement.CalculateAgreement(bobKeyPair.Public);
		BigInteger bobKey = bobAgreement.CalculateAgreement(aliceKeyPair.Public);
		if (!aliceKey.Equals(bobKey)) {
			Debug.Log("ECDH not ok");
		} else {
			Debug.Log("ECDH ok");
		}

		// The same key pairs are reused with the cofactor variant, so this second check differs
		// from the first only in the agreement algorithm.
		aliceAgreement = new ECDHCBasicAgreement();
		bobAgreement = new ECDHCBasicAgreement();

		// COFACTOR-Diffie-Hellman
		aliceAgreement.Init(aliceKeyPair.Private);
		bobAgreement.Init(bobKeyPair.Private);

		// COFACTOR-Diffie-Hellmann (Agreement)
		aliceKey = aliceAgreement.CalculateAgreement(bobKeyPair.Public); 
		bobKey = bobAgreement.CalculateAgreement(aliceKeyPair.Public);
		if (!aliceKey.Equals(bobKey)) {
			Debug.Log("ECDH not ok");
		} else {
			Debug.Log("ECDH ok");
		}
	}


	public void buttonAES_Click() {
		byte[] origTxt = Encoding.UTF8.GetBytes("HelloWorld");

		RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider(); 
		byte[] KEY = new byte[32];// I guess you need a 256 bit KEY 
		// 32 random bytes give a 256-bit AES key.
		rng.GetBytes(KEY); 
		KeyParameter key = new KeyParameter(KEY);    

		byte[] IV = new byte[16];
		// The 16-byte IV matches the AES block size, and one parameters object is used for both
		// directions, so encryption and decryption see the same key and IV.
		ICipherParameters parameters = new ParametersWithIV(key, IV); 

		IBlockCipherPadding padding = new Pkcs7Padding(); 

		BufferedBlockCipher cipher = new PaddedBufferedBlockCipher(new CbcBlockCipher(new AesEngine()), padding); 
		// Encryption 
		cipher.Reset(); 
		cipher.Init(true, parameters); 
		byte[] inBytes = origTxt; 
		// GetOutputSize leaves room for padding: the 10-byte input needs one 16-byte block,
		// ProcessBytes only buffers it and returns 0, and DoFinal writes the padded block, so
		// length ends at 16.
		byte[] outBytes = new byte[cipher.GetOutputSize(inBytes.Length)]; 
		int length = cipher.ProcessBytes(inBytes, 0, inBytes.Length, outBytes, 0); 
		length += cipher.DoFinal(outBytes, length); 

		// Decryption 
		cipher.Reset(); 
		cipher.Init(false, parameters); 
		inBytes = outBytes; 
		// For decryption the buffer is again 16 bytes, but after the padding is removed only the
		// first 10 are filled and the rest stay zero.
		byte[] outBytesRT = new byte[cipher.GetOutputSize(inBytes.Length)]; 

		length = cipher.ProcessBytes(inBytes, 0, inBytes.Length, outBytesRT, 0); 
		length += cipher.DoFinal(outBytesRT, length); 

		// Check equality of original value and en- and decrypted value
		outBytesRT = TrimArray(outBytesRT);
		if (outBytesRT.SequenceEqual(TrimArray(origTxt))) {
			Debug.Log("AES ok");
		} else {
			Debug.Log("AES not ok");
		}
	}

	/// <summary>
	/// Scans back from the last byte to the last non-zero one and copies the prefix up to it. For a
	/// 16-byte buffer whose bytes 10 to 15 are zero, len stops at 9 and a 10-byte array is
	/// returned.
	/// </summary>
	private byte[] TrimArray(byte[] src) {
		// Finde letzte Stelle != 0
		int len = src.Length - 1;
		while (src[len] == 0)
			len--;
		// Kopiere nur den Teil, der uns interessiert
		byte[] retVal = new byte[len+1];
		Array.Copy(src, retVal, len+1);
		return retVal;
	}
}
