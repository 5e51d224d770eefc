/*
 * Holds one level's balance values parsed from the config JSON and writes them all to the log on
 * one line.
 */
using UnityEngine;

public class BalanceConfig
{
    /// <summary>
    /// Zero-based, because ConfigManager subtracts one from the JSON value.
    /// </summary>
    public int Level;
	public int Lives;		
	public int	LaunchRatio;		
	public float FallSpeed;		
	public int BagsToWin;	
	public int BagPoint;		
	public int Star_1;
	public int Star_2;
	public int Star_3;
	public int	Anvil;			
	public int FlowerPot;	
	public int Fish;			
	public int MaxMultiplier;

    public void Log()
    {
        Debug.Log("Level: " + Level + " Lives: " + Lives + " LaunchRatio: " + LaunchRatio + " FallSpeed: " + FallSpeed + " BagsToWin: " + BagsToWin + " BagPoint: " + BagPoint + " Star_1: " + Star_1 + " Star_2: " + Star_2 + " Star_3: " + Star_3 + " Anvil: " + Anvil + " FlowerPot: " + FlowerPot + " Fish: " + Fish + " MaxMultiplier: " + MaxMultiplier);
    }
}
