/*
 * String constants naming the ways a player's run can end, such as hitting, drowning or falling.
 */
using UnityEngine;

public class PlayerDieType
{
    public const string HitBoth = "hit_both";
    public const string HitBottom = "hit_bottom";
    public const string HitTop = "hit_top";
    public const string Drown = "drown";
    public const string HitTopCamera = "hit_top_camera";
    public const string Fall = "fall";
}
