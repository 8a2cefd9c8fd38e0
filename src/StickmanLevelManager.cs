/*
 * Keeps level progress: the level list loaded from "xml/levels", plus the count of passed levels
 * and the stars for each level, both cached in static fields and saved in PlayerPrefs. The static
 * constructor loads the list and reads the saved stars for each level, so the star array is sized
 * by that list's level count. Levels are numbered from 1, and the star array is indexed by level
 * minus 1.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public static class StickmanLevelManager {
	static StickmanLevelManager(){
		myLevelsInfo = new MyLevelsInfo("xml/levels");

		levelStars = new int[myLevelsInfo.CountLevels ()];
		for (int i = 0; i < levelStars.Length; i++) {
			levelStars[i] = PlayerPrefs.GetInt(string.Format("stars_{0}", i + 1), 0);
		}
	}

	static int _currentLevelNumber = -1;
	public static int currentLevelNumber{
		set{
			int number = value;
			if(number < 1 || number > myLevelsInfo.CountLevels()){
				Debug.LogError("incorrect level number");
				return;
			}
			_currentLevelNumber = number;
		}
		get{
			// An unset or invalid number falls back to the first level not yet passed, or to the
			// last level once all are passed.
			if (_currentLevelNumber < 1 || _currentLevelNumber > myLevelsInfo.CountLevels ()) {
				_currentLevelNumber = Mathf.Min(GetPassedLevels() + 1, myLevelsInfo.CountLevels ());
			}
			return _currentLevelNumber;
		}
	}

	public static int GetPassedLevels(){
		// -1 marks that the count has not been read yet; the first call loads the saved count and
		// later calls use the cached value.
		if (_passedLevels == -1){
			_passedLevels = PlayerPrefs.GetInt("stickman_passedLevels", 0);
		}
		return _passedLevels;
	}

	private static int _passedLevels = -1;
	public static void SetPassedLevels(int value){
		// Writes to PlayerPrefs only when the value changes.
		if (value != _passedLevels) {
			_passedLevels = value;
			PlayerPrefs.SetInt ("stickman_passedLevels", value);
			PlayerPrefs.Save ();
		}
	}

	private static int[] levelStars; 

	public static bool GetIsLevelOpened(int level){
		Main.CheckBuildParams();
		if (AMConfigsParser.AMParseJsonConfig.GetAMBuildParams().unlock) {
			return true;
		}
		// Level n opens once n-1 levels are passed; with 2 levels passed, levels 1 to 3 are open.
		return GetPassedLevels() >= level - 1;
	}

	public static bool GetIsLevelPassed(int level){
		return GetPassedLevels() >= level;
	}

	public static int GetStars(int level){
		return levelStars [level - 1];
	}

	public static void SetStars(int level, int value){
		string key = string.Format("stars_{0}", level);
		// Stars only rise: a lower or equal value is ignored, so the best result is kept.
		if(value > GetStars(level)){
			levelStars[level - 1] = value;
			PlayerPrefs.SetInt(key, value);
			PlayerPrefs.Save();
		}
	}

	public static int GetThemeStars(int themeNumber){
		var list = new List<LevelInfo>(myLevelsInfo.GetSingleTheme(themeNumber));
		var array = (from x in list select x.id).ToArray();
		int count = 0;
		for (int i = 0; i < array.Length; i++) {
			count += GetStars(array[i]);
		}
		return count;
	}

	public static int CountMaxThemeStars(int themeNumber){
		// A level gives at most three stars, so a theme of 4 levels allows 12.
		return myLevelsInfo.GetSingleTheme (themeNumber).Length * 3;
	}

	private static MyLevelsInfo myLevelsInfo;

	public static int CountLevels(){
		return myLevelsInfo.CountLevels ();
	}

	public static int CountThemes(){
		return myLevelsInfo.CountThemes ();
	}

	public static LevelInfo GetLevelInfo(int levelNumber){
		return myLevelsInfo.GetSingleLevel (levelNumber);
	}

	public static int GetThemeNumber(int levelNumber){
		return myLevelsInfo.GetThemeNumberByLevel (levelNumber);
	}

}
