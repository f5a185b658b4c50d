/*
 * Holds per-run state in static fields and derives the score and the price of continuing from it.
 */
using UnityEngine;

public class CurrentGame 
{
	
	public static PLocationType CurrentLocationType = PLocationType.Bonus;
    public static float Distance;
    public static int CrystalsCollected = 0;


    public static int Score {
	get {
	    // For example, distance 1234.6, 20 crystals and multiplier 1.25 give floor(1568.25) =
	    // 1568.
	    return Mathf.FloorToInt ((Distance + CrystalsCollected) * CurrentUser.Multiplier);
	}
    }

    public static void Reset()
    {
	Distance = 0;
	CrystalsCollected = 0;
    }

    public static float MoveSpeed;

    //Продление дорожки за кристаллы
    public static int ContinuePrice {
	get {

	    // Each full 1000 units adds 250. At distance 2350 the price is 250 + 2 × 250 = 750.
	    return 250 + Mathf.FloorToInt (Distance / 1000f) * 250;
	}
    }
}
