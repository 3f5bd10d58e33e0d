// Stand-in for the game server: the web service's contract, as the game's client calls it, and
// its implementation over the in-memory accounts.
using System.ServiceModel;
using System.Xml.Serialization;

namespace WebService
{
	[XmlType(Namespace = "http://tempuri.org/")]
	public class Account
	{
		public string Name { get; set; }
		public string Score { get; set; }
	}

	[ServiceContract(Namespace = "http://tempuri.org/")]
	public interface IWebService1Soap
	{
		[OperationContract(Action = "http://tempuri.org/GetTop10")]
		Account[] GetTop10(string key);

		[OperationContract(Action = "http://tempuri.org/GetMyRank")]
		string GetMyRank(string username, string uniqeId, string key);

		[OperationContract(Action = "http://tempuri.org/GetMyScore")]
		string GetMyScore(string username, string uniqeId, string key);

		[OperationContract(Action = "http://tempuri.org/UserUpPnt")]
		bool UserUpPnt(string username, string uniqeId, string score);

		[OperationContract(Action = "http://tempuri.org/Usersub")]
		bool Usersub(string username, string uniqeId, string score);

		[OperationContract(Action = "http://tempuri.org/UseRem")]
		bool UseRem(string username, string uniqeId, string key);
	}

	public class ScoreService : IWebService1Soap
	{
		const int TopLength = 10;
		readonly AccountStore store;

		public ScoreService(AccountStore store)
		{
			this.store = store;
		}

		public Account[] GetTop10(string key)
		{
			return store.Ranking(TopLength);
		}

		public string GetMyRank(string username, string uniqeId, string key)
		{
			int rank = store.RankOf(username, uniqeId);
			return rank == 0 ? null : rank.ToString();
		}

		public string GetMyScore(string username, string uniqeId, string key)
		{
			int? score = store.ScoreOf(username, uniqeId);
			return score == null ? null : score.ToString();
		}

		public bool UserUpPnt(string username, string uniqeId, string score)
		{
			return store.SetScore(username, uniqeId, score, true);
		}

		public bool Usersub(string username, string uniqeId, string score)
		{
			return store.SetScore(username, uniqeId, score, false);
		}

		public bool UseRem(string username, string uniqeId, string key)
		{
			return store.Remove(username, uniqeId);
		}
	}
}
