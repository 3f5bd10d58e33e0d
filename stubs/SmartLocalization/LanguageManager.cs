// Stand-in for the SmartLocalization plugin: loads the game's language data from the Languages
// folder next to the built game. Languages/languages.txt lists the supported languages as
// "code=English name"; Languages/CODE.txt holds that language's "key=value" lines, where the value
// of an image key is the PNG file that the texture is read from.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace SmartLocalization
{
	public class LanguageManager : MonoBehaviour
	{
		public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

		public event ChangeLanguageEventHandler OnChangeLanguage;

		static LanguageManager instance;
		List<SmartCultureInfo> supportedLanguages;
		Dictionary<string, string> values = new Dictionary<string, string>();
		readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();

		public string LoadedLanguage { get; private set; }

		static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Languages"); } }

		/// <summary>
		/// One manager for the whole run, kept across scene loads.
		/// </summary>
		public static LanguageManager Instance
		{
			get
			{
				if (instance == null)
				{
					GameObject go = new GameObject("LanguageManager");
					DontDestroyOnLoad(go);
					instance = go.AddComponent<LanguageManager>();
				}
				return instance;
			}
		}

		static Dictionary<string, string> ReadPairs(string file)
		{
			Dictionary<string, string> pairs = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(Path.Combine(Folder, file)))
			{
				int split = line.IndexOf('=');
				if (split > 0 && !line.StartsWith("#")) pairs[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
			}
			return pairs;
		}

		List<SmartCultureInfo> Supported
		{
			get
			{
				if (supportedLanguages == null)
				{
					supportedLanguages = ReadPairs("languages.txt").Select(p => new SmartCultureInfo(p.Key, p.Value)).ToList();
				}
				return supportedLanguages;
			}
		}

		public int NumberOfSupportedLanguages { get { return Supported.Count; } }

		public List<SmartCultureInfo> GetSupportedLanguages() { return new List<SmartCultureInfo>(Supported); }

		public SmartCultureInfo GetCultureInfo(string languageCode)
		{
			return Supported.FirstOrDefault(c => c.languageCode == languageCode);
		}

		/// <summary>
		/// The supported language that matches the system's culture, by full name or by language.
		/// </summary>
		public SmartCultureInfo GetSupportedSystemLanguage()
		{
			CultureInfo culture = CultureInfo.CurrentUICulture;
			if (culture.Name == "") return null;
			return GetCultureInfo(culture.Name) ?? GetCultureInfo(culture.TwoLetterISOLanguageName);
		}

		public void ChangeLanguage(string languageCode)
		{
			SmartCultureInfo culture = GetCultureInfo(languageCode);
			if (culture == null)
			{
				Debug.LogError("Language not supported: " + languageCode);
				return;
			}
			ChangeLanguage(culture);
		}

		public void ChangeLanguage(SmartCultureInfo cultureInfo)
		{
			values = ReadPairs(cultureInfo.languageCode + ".txt");
			textures.Clear();
			LoadedLanguage = cultureInfo.languageCode;
			if (OnChangeLanguage != null) OnChangeLanguage(this);
		}

		public string GetTextValue(string key)
		{
			string value;
			if (values.TryGetValue(key, out value)) return value;
			Debug.LogError("No text for " + key + " in " + LoadedLanguage);
			return null;
		}

		/// <summary>
		/// The texture carries its key as its name.
		/// </summary>
		public Texture GetTexture(string key)
		{
			Texture2D texture;
			if (textures.TryGetValue(key, out texture)) return texture;
			string file;
			if (!values.TryGetValue(key, out file))
			{
				Debug.LogError("No texture for " + key + " in " + LoadedLanguage);
				return null;
			}
			texture = new Texture2D(0, 0);
			texture.LoadImage(File.ReadAllBytes(Path.Combine(Folder, file)));
			texture.name = key;
			textures[key] = texture;
			return texture;
		}
	}
}
