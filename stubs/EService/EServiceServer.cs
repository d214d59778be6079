// Stand-in for the vendor's e-service and the practice server behind it, written from the app's calls (ESConnect).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using Org.BouncyCastle.Asn1.TeleTrust;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Agreement;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

/// <summary>
/// The e-service on http://127.0.0.1:PORT/. Requests (answers are plain text, errors a 4xx code with a short error
/// code as body: unknownLifeId, wrongPassword, noSession, unknownPatient, badRequest, unknownRequest):
///   GET  uid?lifeid=L              -> the practice's uid
///   GET  session?uid=U&amp;lifeid=L    -> "SID\nSERVERKEY" (base64 DER SubjectPublicKeyInfo, brainpoolp256r1)
///   POST key?sid=SID               body: the client's public key, same encoding -> base64 AES("ok")
///   POST login?sid=SID             body: AES("name\npassword") -> base64 AES("ok")
///   POST search?sid=SID            body: AES("text\noffset\ncount") -> base64 AES(lines "number\tlast\tfirst\tbirth")
///   POST findings?sid=SID          body: AES("number") -> base64 AES("last, first\nfinding1\nfinding2\nfinding3")
/// AES is the app's Crypto.EncryptWithAES with the session key; request bodies are its bytes as they are.
/// </summary>
public class EServiceServer
{
	public class Patient
	{
		public int number;
		public string lastName;
		public string firstName;
		public string birthDate;
		public List<string> findings = new List<string>();
	}

	public class Practice
	{
		public string lifeId;
		public string uid;
		public Dictionary<string, string> users = new Dictionary<string, string>();		// name -> password
		public List<Patient> patients = new List<Patient>();
	}

	private class Session
	{
		public Practice practice;
		public AsymmetricCipherKeyPair serverKeys;
		public byte[] key;			// null until the client sent its public key
		public bool bLoggedIn;
	}

	// an answer: HTTP status and body
	private class Answer
	{
		public int status;
		public string body;

		public Answer(int status, string body)
		{
			this.status = status;
			this.body = body;
		}
	}

	public List<Practice> practices;
	public string BaseUrl;

	private HttpListener listener;
	private Thread thread;
	private Dictionary<string, Session> sessions = new Dictionary<string, Session>();
	private Crypto crypto = new Crypto();
	private SecureRandom random = new SecureRandom();

	/// <summary>
	/// Reads the data file and serves it on 127.0.0.1:port (port 0: a free one, see BaseUrl).
	/// </summary>
	public static EServiceServer Start(int port, string dataFile)
	{
		EServiceServer server = new EServiceServer();
		server.practices = ReadData(dataFile);

		if (port == 0)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}

		server.BaseUrl = "http://127.0.0.1:" + port + "/";
		server.listener = new HttpListener();
		server.listener.Prefixes.Add(server.BaseUrl);
		server.listener.Start();
		server.thread = new Thread(server.Serve);
		server.thread.IsBackground = true;
		server.thread.Start();
		return server;
	}

	public void Stop()
	{
		listener.Close();
		thread.Join();
	}

	/// <summary>
	/// Practices, users and patients from the data file (format: see its head).
	/// </summary>
	public static List<Practice> ReadData(string dataFile)
	{
		List<Practice> list = new List<Practice>();
		Practice practice = null;
		Patient patient = null;

		foreach (string raw in File.ReadAllLines(dataFile, Encoding.UTF8))
		{
			string line = raw.Trim();
			if (line == string.Empty || line.StartsWith("#"))
				continue;

			int space = line.IndexOf(' ');
			string word = space < 0 ? line : line.Substring(0, space);
			string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
			string[] parts;

			switch (word)
			{
			case "practice":
				parts = rest.Split(' ');
				practice = new Practice();
				practice.lifeId = parts[0];
				practice.uid = parts[1];
				list.Add(practice);
				break;
			case "user":
				parts = rest.Split(' ');
				practice.users[parts[0]] = parts[1];
				break;
			case "patient":
				parts = rest.Split(';');
				patient = new Patient();
				patient.number = int.Parse(parts[0]);
				patient.lastName = parts[1].Trim();
				patient.firstName = parts[2].Trim();
				patient.birthDate = parts[3].Trim();
				practice.patients.Add(patient);
				break;
			case "finding":
				patient.findings.Add(rest);
				break;
			default:
				throw new FormatException(dataFile + ": unknown line: " + line);
			}
		}
		return list;
	}

	/// <summary>
	/// A fresh key pair on brainpoolp256r1, the named curve the session keys are agreed on.
	/// </summary>
	public static AsymmetricCipherKeyPair NewKeyPair()
	{
		ECKeyPairGenerator g = new ECKeyPairGenerator("ECDH");
		g.Init(new ECKeyGenerationParameters(TeleTrusTObjectIdentifiers.BrainpoolP256R1, new SecureRandom()));
		return g.GenerateKeyPair();
	}

	/// <summary>
	/// A public key as base64 of its DER SubjectPublicKeyInfo, as both sides send it.
	/// </summary>
	public static string PublicKeyText(AsymmetricKeyParameter publicKey)
	{
		return Convert.ToBase64String(SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(publicKey).GetDerEncoded());
	}

	/// <summary>
	/// The server's side of Crypto.CalcSessionKey: ECDH agreement, its bytes left-padded or cut to the
	/// field size, then SHA-256.
	/// </summary>
	public static byte[] DeriveSessionKey(AsymmetricKeyParameter serverPrivate, string clientPublicKey)
	{
		ECPublicKeyParameters clientKey = (ECPublicKeyParameters)PublicKeyFactory.CreateKey(Convert.FromBase64String(clientPublicKey));
		int len = (clientKey.Parameters.Curve.FieldSize + 7) / 8;

		ECDHBasicAgreement agreement = new ECDHBasicAgreement();
		agreement.Init(serverPrivate);
		byte[] secret = agreement.CalculateAgreement(clientKey).ToByteArray();

		byte[] fixedLen = new byte[len];
		if (secret.Length >= len)
			Array.Copy(secret, secret.Length - len, fixedLen, 0, len);
		else
			Array.Copy(secret, 0, fixedLen, len - secret.Length, secret.Length);

		Sha256Digest sha = new Sha256Digest();
		byte[] key = new byte[32];
		sha.BlockUpdate(fixedLen, 0, fixedLen.Length);
		sha.DoFinal(key, 0);
		return key;
	}

	// one request at a time until the listener is closed
	private void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try
			{
				context = listener.GetContext();
			}
			catch (Exception)
			{
				return;
			}

			Answer answer;
			try
			{
				answer = Handle(context.Request);
			}
			catch (Exception e)
			{
				Console.WriteLine("e-service: " + e.Message);
				answer = new Answer(400, "badRequest");
			}
			Console.WriteLine("e-service: " + context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " -> " + answer.status + (answer.status == 200 ? string.Empty : " " + answer.body));

			byte[] bytes = Encoding.UTF8.GetBytes(answer.body);
			context.Response.StatusCode = answer.status;
			context.Response.ContentType = "text/plain; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}

	private Answer Handle(HttpListenerRequest request)
	{
		string path = request.Url.AbsolutePath.Trim('/');
		byte[] body;
		using (MemoryStream ms = new MemoryStream())
		{
			request.InputStream.CopyTo(ms);
			body = ms.ToArray();
		}

		if (path == "uid")
		{
			Practice practice = practices.FirstOrDefault(p => p.lifeId == request.QueryString["lifeid"]);
			if (practice == null)
				return new Answer(404, "unknownLifeId");
			return new Answer(200, practice.uid);
		}

		if (path == "session")
		{
			Practice practice = practices.FirstOrDefault(p => p.uid == request.QueryString["uid"] && p.lifeId == request.QueryString["lifeid"]);
			if (practice == null)
				return new Answer(404, "unknownLifeId");

			byte[] id = new byte[16];
			random.NextBytes(id);
			Session s = new Session();
			s.practice = practice;
			s.serverKeys = NewKeyPair();
			string sid = Convert.ToHexString(id).ToLowerInvariant();
			sessions[sid] = s;
			return new Answer(200, sid + "\n" + PublicKeyText(s.serverKeys.Public));
		}

		if (path != "key" && path != "login" && path != "search" && path != "findings")
			return new Answer(404, "unknownRequest");

		Session session;
		string sessionId = request.QueryString["sid"];
		if (sessionId == null || !sessions.TryGetValue(sessionId, out session))
			return new Answer(401, "noSession");

		if (path == "key")
		{
			if (session.key != null)
				return new Answer(400, "badRequest");
			session.key = DeriveSessionKey(session.serverKeys.Private, Encoding.UTF8.GetString(body).Trim());
			return Encrypted(session, "ok");
		}

		if (session.key == null)
			return new Answer(401, "noSession");
		string[] lines = crypto.DecryptWithAES(Convert.ToBase64String(body), session.key).Split('\n');

		if (path == "login")
		{
			string pw;
			if (lines.Length != 2 || !session.practice.users.TryGetValue(lines[0], out pw) || pw != lines[1])
			{
				session.bLoggedIn = false;
				return new Answer(403, "wrongPassword");
			}
			session.bLoggedIn = true;
			return Encrypted(session, "ok");
		}

		if (!session.bLoggedIn)
			return new Answer(401, "noSession");

		if (path == "search")
		{
			string text = lines[0].Trim().ToLowerInvariant();
			int offset = int.Parse(lines[1]);
			int count = int.Parse(lines[2]);
			IEnumerable<Patient> found = session.practice.patients
				.Where(p => p.lastName.ToLowerInvariant().Contains(text) || p.firstName.ToLowerInvariant().Contains(text))
				.OrderBy(p => p.lastName, StringComparer.OrdinalIgnoreCase)
				.ThenBy(p => p.firstName, StringComparer.OrdinalIgnoreCase)
				.Skip(offset)
				.Take(count);
			return Encrypted(session, string.Join("\n", found.Select(p => p.number + "\t" + p.lastName + "\t" + p.firstName + "\t" + p.birthDate)));
		}

		// findings
		int number = int.Parse(lines[0]);
		Patient patient = session.practice.patients.FirstOrDefault(p => p.number == number);
		if (patient == null)
			return new Answer(404, "unknownPatient");
		return Encrypted(session, patient.lastName + ", " + patient.firstName + "\n" + string.Join("\n", patient.findings));
	}

	private Answer Encrypted(Session session, string text)
	{
		return new Answer(200, Convert.ToBase64String(crypto.EncryptWithAES(text, session.key)));
	}
}
