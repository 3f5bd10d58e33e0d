/*
 * Keeps the game's fonts across scene loads and hands out the pair chosen for the current
 * language. SetLocalizeFont gives both slots englishFont for "en-US", "he" or "fr" and the two
 * Persian fonts for any other code; before it runs, both getters return null.
 */
using UnityEngine;

public class FontAssets : MonoBehaviour 
{

	private Font extenderFont;
	private Font beirutFont;
	
	public Font englishFont;
	public Font persianFont_extender;
	public Font persianFont_beirut;
	
	
	private static FontAssets _main;
	public static FontAssets INSTANCE {
		get {
			return _main;
		}
	}
	
	void Awake()
	{
		if (_main == null) {
			_main = this;
		}
		
		DontDestroyOnLoad (this);
	}
	
	/************************* public méthods ********************************/
	
	public Font getBeirutFont(){
		return beirutFont;
	}
	
	public Font getExtenderFont(){
		return extenderFont;
	}
	
	public void SetLocalizeFont(string languageCode){
		if(languageCode.Equals ("en-US") || languageCode.Equals ("he") || languageCode.Equals ("fr")){
			extenderFont = englishFont;
			beirutFont = englishFont;
		} else {
			extenderFont = persianFont_extender;
			beirutFont = persianFont_beirut;
		}
	}
}
