/*
 * Loads level balance and game settings from a JSON text asset and serves them by level. Awake
 * publishes the singleton, and Parse must then be called before any lookup, since nothing fills
 * the lists otherwise. Lookups are zero-based and index the list in the order the JSON lists its
 * entries.
 */
using UnityEngine;
using System.Collections.Generic;

using Jboy;

public class ConfigManager : MonoBehaviour 
{
	public static ConfigManager instance = null;	
	public TextAsset configText;
	public List<BalanceConfig> balances = new List<BalanceConfig>();
	public ConfigGame configGame = new ConfigGame();

    void Awake()
    {
        instance = this;
    }

	void Start () 
	{

    }

    public void Parse()
    {
        JsonTree json = JsonTree.ReadTree(configText.text);
		JsonObject root = json.AsObject;

        // List position follows array order, not the Level field, so lookups match Level only when
        // entries are listed 1, 2, 3 and so on.
        for (int i = 0; i < root["Balance"].AsArray.Count; i++)
        {
			// JSON levels are one-based: Level 1 is stored as 0.
			int level = (int)root["Balance"].AsArray[i].AsObject["Level"].AsNumber.Value - 1;
			BalanceConfig b = new BalanceConfig();
            b.Level = level;
			b.Lives = (int)root["Balance"].AsArray[i].AsObject["Lives"].AsNumber.Value;
			b.LaunchRatio = (int)root["Balance"].AsArray[i].AsObject["LaunchRatio"].AsNumber.Value;
			b.FallSpeed = (float)root["Balance"].AsArray[i].AsObject["FallSpeed"].AsNumber.Value;
			b.BagsToWin = (int)root["Balance"].AsArray[i].AsObject["BagsToWin"].AsNumber.Value;
			b.BagPoint = (int)root["Balance"].AsArray[i].AsObject["BagPoint"].AsNumber.Value;
			b.Star_1 = (int)root["Balance"].AsArray[i].AsObject["Star_1"].AsNumber.Value;
			b.Star_2 = (int)root["Balance"].AsArray[i].AsObject["Star_2"].AsNumber.Value;
			b.Star_3 = (int)root["Balance"].AsArray[i].AsObject["Star_3"].AsNumber.Value;
			b.Anvil = (int)root["Balance"].AsArray[i].AsObject["Anvil"].AsNumber.Value;
			b.FlowerPot = (int)root["Balance"].AsArray[i].AsObject["FlowerPot"].AsNumber.Value;
			b.Fish = (int)root["Balance"].AsArray[i].AsObject["Fish"].AsNumber.Value;
			b.MaxMultiplier = (int)root["Balance"].AsArray[i].AsObject["MaxMultiplier"].AsNumber.Value;
			// Entries are appended, so a second Parse call adds duplicates after the first set.
			balances.Add(b);
        } 

		// The root must also contain a Config object with a numeric throwTime.
		JsonObject configNode = root["Config"].AsObject;
		configGame.throwTime = (float)configNode["throwTime"].AsNumber.Value;
    }

    public void Log()
    {
        for (int i = 0; i < balances.Count; i++)
        {
            balances[i].Log();
        }
    }

	/// <summary>
	/// Returns the one-, two- and three-star score thresholds for the zero-based level, in that
	/// order.
	/// </summary>
	public int [] GetScoresArrayByLevel(int level)
	{
        int[] r = new int[3];
        r[0] = balances[level].Star_1;
        r[1] = balances[level].Star_2;	
        r[2] = balances[level].Star_3;
		return r;
	}

    public BalanceConfig GetBalanceByLevel(int level)
    {
		return balances[level];
    }
}
