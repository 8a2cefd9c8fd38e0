/*
 * Wraps PlayerPrefs in one lazily created shared profile holding the first-launch flag, scores,
 * hint flag, gold and difficulty. A getter whose key is missing first stores a default and flushes
 * it, then reads it back. Every setter writes its value and calls save, so each change is
 * persisted immediately. Per-level scores use keys made by appending the id to "score", so id 3
 * reads "score3", separate from the plain "score" key.
 */
using UnityEngine;

public class BaseProfile {
	
	// Singletone
	
	private static BaseProfile _instance = null;
	
	public static BaseProfile instance {
		get{
			// Created on first access and reused afterwards; the class has no fields, so any
			// instance reads the same PlayerPrefs data.
			if(_instance == null){
				_instance = new BaseProfile();
			} return _instance;
		}
	}
	
	// First Launch
	
	public bool firstLaunch {
		get {
			// Unlike the other getters, the default 1 is only returned, not stored, so this stays
			// true until something sets it false.
			return PlayerPrefs.GetInt("firstLaunch", 1) == 1;
		}
		
		set {
			PlayerPrefs.SetInt("firstLaunch", value ? 1 : 0);
			save();
		}
	}
	
	// Score
	
	public int score {
		get {
			if (!PlayerPrefs.HasKey("score")) {
				PlayerPrefs.SetInt("score", 0);
				save();
			}
			
			return PlayerPrefs.GetInt("score");
		}
		
		set {
			PlayerPrefs.SetInt("score", value);
			save();
		}
	}

    public int highscore
    {
        get
        {
            if (!PlayerPrefs.HasKey("highscore"))
            {
                PlayerPrefs.SetInt("highscore", 0);
                save();
            }

            return PlayerPrefs.GetInt("highscore");
        }

        set
        {
            PlayerPrefs.SetInt("highscore", value);
            save();
        }
    }
	
	public int getScore (int id) {
		if (!PlayerPrefs.HasKey("score" + id)) {
			PlayerPrefs.SetInt("score" + id, 0);
			save();
		}
		
		return PlayerPrefs.GetInt("score" + id);
	}
	
	public void setScore (int id, int value) {
		PlayerPrefs.SetInt("score" + id, value);
		save();
	}
	
	// Need Hint
	
	public bool needHint {
		get {
			if (!PlayerPrefs.HasKey("needHint")) {
				PlayerPrefs.SetInt("needHint", 1);
				save();
			}
			
			return PlayerPrefs.GetInt("needHint") == 1;
		}
		
		set {
			PlayerPrefs.SetInt("needHint", value ? 1 : 0);
			save();
		}
	}
	
	// Gold
	
	public int gold {
		get {
			if (!PlayerPrefs.HasKey("gold")) {
				// Starting gold is decided once, when the key is first missing: 9999999 if
				// Main.unlock is set, otherwise 0. Later changes to Main.unlock don't affect it.
				PlayerPrefs.SetInt("gold", Main.unlock ? 9999999 : 0);
				save();
			}
			
			return PlayerPrefs.GetInt("gold");
		}
		
		set {
			PlayerPrefs.SetInt("gold", value);
			save();
		}
	}
	
	// Difficulty
	public int difficulty {
		get {
			if (!PlayerPrefs.HasKey("difficulty")) {
				PlayerPrefs.SetInt("difficulty", 0);
				save();
			}
			
			return PlayerPrefs.GetInt("difficulty");
		}
		
		set {
			PlayerPrefs.SetInt("difficulty", value);
			save();
		}
	}
	
	// Save data, use when you change value!
	public void save () {
		PlayerPrefs.Save();
	}
}
