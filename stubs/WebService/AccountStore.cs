// Stand-in for the game server: the accounts, in memory, best score first in the ranking.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace WebService
{
	public class AccountStore
	{
		public const string DefaultSharedSecret = "YOUR_SHARED_SECRET";
		static readonly byte[] Salt = Encoding.ASCII.GetBytes("sniper.score.salt");
		const int Iterations = 1000;

		class Entry
		{
			public string Name;
			public string UniqeId;
			public int Score;
		}

		readonly List<Entry> accounts = new List<Entry>();
		readonly byte[] key;

		public AccountStore(string sharedSecret)
		{
			key = Rfc2898DeriveBytes.Pbkdf2(sharedSecret, Salt, Iterations, HashAlgorithmName.SHA256, 32);
		}

		/// <summary>
		/// The inverse of the game's Encryptor: Base64 of the IV followed by the AES cipher text.
		/// </summary>
		public int Decrypt(string encrypted)
		{
			byte[] data = Convert.FromBase64String(encrypted);
			using (Aes aes = Aes.Create())
			{
				aes.Key = key;
				byte[] plain = aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16));
				return int.Parse(Encoding.UTF8.GetString(plain));
			}
		}

		Entry Find(string name, string uniqeId)
		{
			return accounts.FirstOrDefault(a => a.Name == name && a.UniqeId == uniqeId);
		}

		List<Entry> Ordered()
		{
			return accounts.OrderByDescending(a => a.Score).ToList();
		}

		/// <summary>
		/// Stores the decrypted score. A new account is added when update is true, or when it is not
		/// there yet; answers false for a score that does not decrypt, or a sign-up that exists.
		/// </summary>
		public bool SetScore(string name, string uniqeId, string encryptedScore, bool update)
		{
			int score;
			try
			{
				score = Decrypt(encryptedScore);
			}
			catch (Exception)
			{
				return false;
			}
			lock (accounts)
			{
				Entry entry = Find(name, uniqeId);
				if (entry != null && !update) return false;
				if (entry == null)
				{
					entry = new Entry { Name = name, UniqeId = uniqeId };
					accounts.Add(entry);
				}
				entry.Score = score;
				return true;
			}
		}

		public bool Remove(string name, string uniqeId)
		{
			lock (accounts) return accounts.Remove(Find(name, uniqeId));
		}

		public Account[] Ranking(int length)
		{
			lock (accounts) return Ordered().Take(length).Select(a => new Account { Name = a.Name, Score = a.Score.ToString() }).ToArray();
		}

		/// <summary>
		/// The place from 1 in the ranking; 0 when unknown.
		/// </summary>
		public int RankOf(string name, string uniqeId)
		{
			lock (accounts) return Ordered().IndexOf(Find(name, uniqeId)) + 1;
		}

		public int? ScoreOf(string name, string uniqeId)
		{
			lock (accounts)
			{
				Entry entry = Find(name, uniqeId);
				return entry == null ? (int?)null : entry.Score;
			}
		}
	}
}
