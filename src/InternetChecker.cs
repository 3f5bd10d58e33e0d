using System;
using System.Net.Http;

/// <summary>
/// Whether the game's web service answers, asked once when it wakes.
/// </summary>
public class InternetChecker : Singleton<InternetChecker>
{
	public bool isInternetAvailable;

	void Awake()
	{
		isInternetAvailable = ServiceAnswers();
	}

	private bool ServiceAnswers()
	{
		try
		{
			using (HttpClient client = new HttpClient())
			{
				client.Timeout = TimeSpan.FromSeconds(2);
				client.GetAsync(WebService1.ServiceAddress).Wait();
				return true;
			}
		}
		catch (Exception)
		{
			return false;
		}
	}
}
