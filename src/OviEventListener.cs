/*
 * Holds one private method, EggOnGround, which only prints its name.
 */
using UnityEngine;

public class OviEventListener : MonoBehaviour
{
	private void EggOnGround()
	{
		print("EggOnGround");
	}
}
