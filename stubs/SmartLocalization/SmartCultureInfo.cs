// Stand-in for the SmartLocalization plugin: a supported language.
namespace SmartLocalization
{
	public class SmartCultureInfo
	{
		public string languageCode;
		public string englishName;

		public SmartCultureInfo(string languageCode, string englishName)
		{
			this.languageCode = languageCode;
			this.englishName = englishName;
		}
	}
}
