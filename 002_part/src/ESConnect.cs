using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.X509;

/// <summary>
/// Connection to the e-service and the practice server behind it: practice uid by LIFE ID, session
/// key agreement, login, patient search and findings. Each call runs as a coroutine over WWW; the
/// session is static, because the component is added again after every scene load. The address
/// comes from the preference "eServiceUrl".
/// </summary>
public class ESConnect : MonoBehaviour
{
	public static List<PatData> patients = new List<PatData>();
	public static int offset;
	public static string errMsg = string.Empty;
	public static bool bErrorsOccurred;
	public static bool bAlreadyCallingEService;

	private static string uid;				// practice uid at the e-service
	private static string sessionId;		// session at the e-service
	private static byte[] sessionKey;		// agreed AES key of that session
	private static bool bLoggedIn;			// user logged in to the practice server
	private static Crypto crypto = new Crypto();

	public static bool EServiceSessionOK()
	{
		return uid != null;
	}

	public static bool Z1SessionOK()
	{
		return sessionKey != null;
	}

	public static bool Z1LoginOK()
	{
		return bLoggedIn;
	}

	public static bool GetLoggedIn()
	{
		return bLoggedIn;
	}

	// drop session, login and search results
	public static void Reset()
	{
		uid = null;
		sessionId = null;
		sessionKey = null;
		bLoggedIn = false;
		patients.Clear();
		offset = 0;
	}

	public void GetCGMUID(string lifeId)
	{
		Call(GetCGMUIDCall(lifeId));
	}

	public void StartSession(string lifeId)
	{
		Call(StartSessionCall(lifeId));
	}

	public void DoLogin(string name, string pw)
	{
		Call(DoLoginCall(name, pw));
	}

	public void SearchPat(string text)
	{
		Call(SearchPatCall(text));
	}

	public void GetPatBefundData(int id)
	{
		Call(GetPatBefundDataCall(id));
	}

	// one call at a time: nothing starts while another is in flight
	private void Call(IEnumerator call)
	{
		if (bAlreadyCallingEService)
			return;
		bAlreadyCallingEService = true;
		StartCoroutine(call);
	}

	// practice uid by LIFE ID
	private IEnumerator GetCGMUIDCall(string lifeId)
	{
		try
		{
			WWW www = new WWW(Url("uid?lifeid=" + System.Uri.EscapeDataString(lifeId)));
			yield return www;

			string answer = Answer(www, null);
			if (answer != null)
				uid = answer.Trim();
		}
		finally
		{
			bAlreadyCallingEService = false;
		}
	}

	// new session: the server sends its public key, we send ours, both derive the same AES key
	private IEnumerator StartSessionCall(string lifeId)
	{
		try
		{
			WWW www = new WWW(Url("session?uid=" + System.Uri.EscapeDataString(uid) + "&lifeid=" + System.Uri.EscapeDataString(lifeId)));
			yield return www;

			string answer = Answer(www, null);
			if (answer == null)
				yield break;
			string[] lines = answer.Split('\n');
			if (lines.Length != 2)
			{
				Fail("esConnectFailed", "bad session answer");
				yield break;
			}

			AsymmetricCipherKeyPair keyPair = null;
			byte[] key = crypto.CalcSessionKey(lines[1].Trim(), ref keyPair);
			string ownKey = System.Convert.ToBase64String(SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(keyPair.Public).GetDerEncoded());

			www = new WWW(Url("key?sid=" + lines[0].Trim()), System.Text.Encoding.UTF8.GetBytes(ownKey));
			yield return www;

			// the server answers "ok" with the new key
			answer = Answer(www, key);
			if (answer == "ok")
			{
				sessionId = lines[0].Trim();
				sessionKey = key;
			}
			else if (answer != null)
			{
				Fail("esConnectFailed", "key agreement failed");
			}
		}
		finally
		{
			bAlreadyCallingEService = false;
		}
	}

	private IEnumerator DoLoginCall(string name, string pw)
	{
		try
		{
			WWW www = new WWW(Url("login?sid=" + sessionId), crypto.EncryptWithAES(name + "\n" + pw, sessionKey));
			yield return www;

			string answer = Answer(www, sessionKey);
			if (answer == "ok")
			{
				bLoggedIn = true;
				Global.SetZ1LoginOk();
			}
			else if (answer != null)
			{
				Fail("esConnectFailed", "bad login answer");
			}
		}
		finally
		{
			bAlreadyCallingEService = false;
		}
	}

	// appends the next page of patients whose name contains the text
	private IEnumerator SearchPatCall(string text)
	{
		try
		{
			WWW www = new WWW(Url("search?sid=" + sessionId), crypto.EncryptWithAES(text + "\n" + offset + "\n" + Global.searchMaxCount, sessionKey));
			yield return www;

			string answer = Answer(www, sessionKey);
			if (answer == null || answer == string.Empty)
				yield break;

			// one patient a line: number, last name, first name, birth date
			foreach (string line in answer.Split('\n'))
			{
				string[] f = line.Split('\t');
				if (f.Length != 4)
				{
					Fail("esConnectFailed", "bad search answer");
					yield break;
				}
				patients.Add(new PatData(f[1], f[2], f[3], f[0]));
			}
		}
		finally
		{
			bAlreadyCallingEService = false;
		}
	}

	// findings of one patient into the 3D view, as Gallery's 3D button does
	private IEnumerator GetPatBefundDataCall(int id)
	{
		try
		{
			WWW www = new WWW(Url("findings?sid=" + sessionId), crypto.EncryptWithAES(id.ToString(), sessionKey));
			yield return www;

			string answer = Answer(www, sessionKey);
			if (answer == null)
				yield break;

			// name, then the three findings
			string[] lines = answer.Split('\n');
			if (lines.Length != 4)
			{
				Fail("esConnectFailed", "bad findings answer");
				yield break;
			}

			TransferParams.param1 = lines[1];
			TransferParams.param2 = lines[2];
			TransferParams.param3 = lines[3];
			TransferParams.paramWindowTitle = lines[0];
			TransferParams.bPatMode = true;

			DentureControl.NotifyNewCall();
			Global.Load3DHead(GetComponent<DentureControl>());
		}
		finally
		{
			bAlreadyCallingEService = false;
		}
	}

	private static string Url(string request)
	{
		string baseUrl = PlayerPrefs.GetString("eServiceUrl");
		if (!baseUrl.EndsWith("/"))
			baseUrl += "/";
		return baseUrl + request;
	}

	// the answer's text, decrypted with the key if one is given; null after a failure
	private static string Answer(WWW www, byte[] key)
	{
		if (www.error != null)
		{
			string code = www.text.Trim();
			if (code == "unknownLifeId")
				Fail("esUnknownLifeId", code);
			else if (code == "wrongPassword")
				Fail("esWrongPassword", code);
			else if (code == "unknownPatient")
				Fail("esUnknownPatient", code);
			else if (code == "noSession")
				Fail("esNoSession", code);
			else
				Fail("esConnectFailed", www.error);
			return null;
		}

		if (key == null)
			return www.text;
		try
		{
			return crypto.DecryptWithAES(www.text, key);
		}
		catch (System.Exception e)
		{
			Debug.LogException(e);
			Fail("esConnectFailed", "answer not readable");
			return null;
		}
	}

	private static void Fail(string msgKey, string reason)
	{
		Debug.Log("e-service: " + reason);
		errMsg = Global.GetLMStr(msgKey);
		bErrorsOccurred = true;
	}
}
