using UnityEngine;
using System.Xml;

/// <summary>
/// Structure of base parameters for level
/// </summary>
public struct BaseLevelParameters{
	public BaseLevelParameters(int level, RagdollParameters baseParameters, int expierence, int reward) : this(){
		this.level = level;
		this.baseParameters = baseParameters;
		this.expierence = expierence;
		this.reward = reward;
	}
	/// <summary>
	/// level
	/// </summary>
	/// <value>level.</value>
	public int level{ get; private set;}

	/// <summary>
	/// Ragdoll parameters
	/// </summary>
	/// <value>parameters.</value>
	public RagdollParameters baseParameters{ get; private set;}

	/// <summary>
	/// Gets the expierence.
	/// </summary>
	/// <value>the expirience.</value>
	public int expierence{ get; private set;}

	/// <summary>
	/// gets the reward.
	/// </summary>
	/// <value>The reward.</value>
	public int reward{ get; private set;}
}

/// <summary>
/// Class for work with base params and level progress
/// </summary>
public class BaseParametersInfo : XmlInfo {
	public const string levelIDKey = 		"id";
	public const string attackKey = 		"attack";
	public const string defenceKey = 		"defence";
	public const string maxHealthKey = 		"maxHealth";
	public const string rageKey = 			"rage";
	public const string blockKey = 			"block";
	public const string maxSpeedKey = 		"maxSpeed";
	public const string expierenceKey =		"expierence";
	public const string rewardKey =			"reward";

	private BaseParametersInfo ()
	{

	}
	public BaseParametersInfo (string assetName) : base(assetName)
	{

	}
	/// <summary>
	/// The singleton.
	/// </summary>
	/// <value>The instance.</value>
	public static BaseParametersInfo instance{
		get{
			if(_instance == null){
				_instance = new BaseParametersInfo("xml/StickmanProgress");
			}
			return _instance;
		}
	}
	private static BaseParametersInfo _instance = null;


	bool inited = false;

	/// <summary>
	/// base parameters for levels
	/// </summary>
	private BaseLevelParameters[] baseLevelParameters;

	/// <summary>
	/// Gets the base parameters for level.
	/// </summary>
	/// <returns>The base parameters.</returns>
	/// <param name="level">Level.</param>
	public BaseLevelParameters GetBaseParameters(int level){
		if (!inited) {
			Debug.LogError("Base Parameters is not initialized");
			return new BaseLevelParameters();
		}

		// Level numbers are 1-based, and bad input returns a default struct after logging an
		// error.
		if (level > baseLevelParameters.Length || level < 1) {
			Debug.LogError("wrong level number");
			return new BaseLevelParameters();
		}

		return baseLevelParameters [level - 1];
	}

	/// <summary>
	/// Count which level is arrived for expierence
	/// </summary>
	/// <returns>The level number.</returns>
	/// <param name="expierence">Expierence.</param>
	public int GetLevelNumber(int expierence){
		if (!inited) {
			Debug.LogError("Base Parameters is not initialized");
			return -1;
		}
		// Level is the count of entries whose experience threshold has been reached; with
		// thresholds 0, 100, 250, an experience of 120 gives 2. The order of entries does not
		// matter.
		int level = 0;
		for (int i = 0; i < baseLevelParameters.Length; i++) {
			if(expierence >= baseLevelParameters[i].expierence)
				level++;
		}

		return level;
	}

	/// <summary>
	/// Gets the reward for current level
	/// </summary>
	/// <returns>The reward.</returns>
	/// <param name="level">Level.</param>
	public int GetReward(int level){
		if (!inited) {
			Debug.LogError("Base Parameters is not initialized");
			return -1;
		}
		
		if (level > baseLevelParameters.Length || level < 1) {
			Debug.LogError("wrong level number");
			return -1;
		}
		
		return baseLevelParameters [level - 1].reward;
	}

	public override void Parse(XmlNode xml) {
		base.Parse(xml);

		XmlNode dataNode = null;
		foreach(XmlNode node in xml.ChildNodes){
			if(node.Name == "data"){
				dataNode = node;
				break;
			}
		}
		
		if(dataNode == null){
			Debug.LogError("Error! Can't find \"data\" node!");
			return;
		}

		// The array is sized by child node count and filled by id, so ids must cover 1 to N with
		// no gaps, or unfilled slots stay at default values.
		baseLevelParameters = new BaseLevelParameters[dataNode.ChildNodes.Count];

		foreach(XmlNode levelNode in dataNode.ChildNodes){
			int id = ParseInt (levelNode.Attributes.GetNamedItem(levelIDKey));
			if(id > 0 && id <= baseLevelParameters.Length){
				baseLevelParameters[id - 1] = new BaseLevelParameters(
					id,
					new RagdollParameters(
						ParseInt (levelNode.Attributes.GetNamedItem(attackKey)),
						ParseInt (levelNode.Attributes.GetNamedItem(defenceKey)),
						ParseInt (levelNode.Attributes.GetNamedItem(maxHealthKey)),
						ParseInt (levelNode.Attributes.GetNamedItem(rageKey)),
						ParseInt (levelNode.Attributes.GetNamedItem(blockKey)),
						ParseInt (levelNode.Attributes.GetNamedItem(maxSpeedKey))
					),
					ParseInt (levelNode.Attributes.GetNamedItem(expierenceKey)),
					ParseInt(levelNode.Attributes.GetNamedItem(rewardKey))
				);
			}
			else{
				Debug.LogError("Wrong level id in file \"xml/StickmanProgress\" level id=" + id);
				// One bad id stops parsing and leaves inited false, so every getter reports that
				// it is not initialized.
				return;
			}
		}
		inited = true;
	}
}
