/*
 * Wraps the leaderboard web service client in a Unity singleton, making each remote call
 * synchronously and logging any exception instead of throwing it. Awake creates the client that
 * every method uses, so it must run before any call. Rank, score, top-ten and removal requests
 * carry SECRET_KEY, while score writes send the score encrypted with SHARED_SECRET.
 */
using System;
using UnityEngine;

public class WebServiceManager : Singleton<WebServiceManager>
{

	private const string SECRET_KEY = "YOUR_SECRET_KEY";
	private const string SHARED_SECRET = "YOUR_SHARED_SECRET";

	private WebService1 obrotixService;

	protected WebServiceManager() { }

	private void Awake()
	{
		obrotixService = new WebService1();
	}

	public string GetMyRank(string username, string uniqeId)
	{
		try
		{
			return obrotixService.GetMyRank(username, uniqeId, SECRET_KEY);
		}
		catch (Exception ex)
		{
			Debug.LogException(ex);
			// Failure yields null, which callers must check before using the rank.
			return null;
		}
	}

	public bool UpdateScore(string username, string uniqeId, int score)
	{
		try
		{
			// The score is sent as text, so 1500 becomes "1500" and is then encrypted.
			var encryptedScore = Encryptor.EncryptStringAES(score.ToString(), SHARED_SECRET);
			return obrotixService.UserUpPnt(username, uniqeId, encryptedScore);
		}
		catch (Exception ex)
		{
			Debug.LogException(ex);
			return false;
		}
	}

	public Account[] GetTopTen()
	{
		// On failure this is returned, so callers get an empty array rather than null.
		var result = new Account[0];
		try
		{
			return obrotixService.GetTop10(SECRET_KEY);
		}
		catch (Exception ex)
		{
			Debug.LogException(ex);
			return result;
		}
	}

	public string GetMyScore(string username, string uniqeId)
	{
		try
		{
			return obrotixService.GetMyScore(username, uniqeId, SECRET_KEY);
		}
		catch (Exception ex)
		{
			Debug.LogException(ex);
			return null;
		}
	}

	public bool AddUser(string username, string uniqeId, int score)
	{
		try
		{
			var encryptedScore = Encryptor.EncryptStringAES(score.ToString(), SHARED_SECRET);
			return obrotixService.Usersub(username, uniqeId, encryptedScore);
		}
		catch (Exception ex)
		{
			Debug.LogException(ex);
			return false;
		}
	}

	public bool RemoveUser(string username, string uniqeId)
	{
		try
		{
			return obrotixService.UseRem(username, uniqeId, SECRET_KEY);
		}
		catch (Exception ex)
		{
			Debug.LogException(ex);
			return false;
		}
	}

}
