/*
 * Holds the three fixed levels and the current level, level choice and weapon choice. It locks or
 * unlocks each level by comparing its required score with the stored best score of the level
 * before it. Start fills levelList, so every entry is null until it has run.
 */
using UnityEngine;
    
public class GameManager : Singleton<GameManager> {
    public const string IS_FIRST_TIME_RUN_GAME="firstTimeGameRun_v1.1";
	public string currentLevelName;
	public bool isGamePlaySplash = false;
	public string selectedWeapon ="shaher";
	public string selectedLevel = "Iraq";
	public Level[] levelList= new Level[3];
	private Level iraqLevel= new Level("Iraq", 0,false);
	private Level syriaLevel= new Level("Syria", 6000,true);
	private Level qazaLevel= new Level("Qaza", 8000,true);

    void Start() {
		AddLevelsToList();
    }

	void AddLevelsToList() {
		levelList [0] = iraqLevel;
		levelList [1] = syriaLevel;
		levelList [2] = qazaLevel;
	}

	public void UnlockLevelsByScore() {
		// On the first pass preLevel is the level itself, so Iraq is checked against its own
		// requirement of 0 and stays unlocked, since a missing score reads as 0.
		Level preLevel= levelList[0]; //first level is alwayes avaliabe
		foreach(Level level in levelList) {			
			int lastLevelScore= HighScoreManager.INSTANCE.GetScoreByLevel(preLevel.name);
			// Example: Syria unlocks once Iraq's best score is at least 6000, and Qaza once
			// Syria's reaches 8000; a lower score locks the level again.
			if(lastLevelScore>=level.minRequiredScore) {
				UnlockLevel(level);
			}
			else {
				LockLevel(level);
			}
			preLevel=level;
		}
	}

	public Level GetNextLevel(int currnetLevelIndex) {
		currnetLevelIndex++;
		if(currnetLevelIndex<levelList.Length) {
			return levelList[currnetLevelIndex];
		}
		return null;	
	}

	/// <summary>
	/// Expects a valid index, since GetLevelName indexes the array directly; the last index returns
	/// false because no level follows it.
	/// </summary>
	public bool NextLevelUnlocked(int currnetLevelIndex) {
		string currnetLevelName= GetLevelName(currnetLevelIndex);
		int currnetLevelScore= HighScoreManager.INSTANCE.GetScoreByLevel(currnetLevelName);
		currnetLevelIndex++;
		if(currnetLevelIndex<levelList.Length) {
			Level level= levelList[currnetLevelIndex];
			if(currnetLevelScore>=level.minRequiredScore) {
				return true;
			}
			else {
				return false;
			}
		}
		return false;
	}

	public int getIndexLevel(string levelName) {
		for(int i=0;i<levelList.Length;i++) {
			Level level=levelList[i];			
			if(level.name.Equals(levelName)) {
				return i;
			}
		}
		return -1;		
	}

	public string GetLevelName(int indexLevel ) {
		return levelList[indexLevel].name;
	}

	public void LockLevel(Level level) {
	    level.isLock =true;
	}

	public void UnlockLevel(Level level) {
	    level.isLock =false;
	}

	public bool isLevelLock(Level level) {
	    return level.isLock;
	}

	public int GetRequirementLevel(string levelName) {
		for(int i=0;i<levelList.Length;i++) {
			Level level=levelList[i];			
			if(level.name.Equals(levelName)) {
			    return level.minRequiredScore;
			}
		}
		// Returning 0 for an unknown name matches Iraq's requirement, so callers cannot tell the
		// two apart.
		return 0;
	}

	public int GetRequirementLevel(int indexLevel ) {
		Level level= levelList[indexLevel];
		return level.minRequiredScore;
	}
}
