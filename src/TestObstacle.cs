/*
 * On start, takes an obstacle of the inspector-set type from the PLevelBuilder pool, activates it
 * and places it at this object's origin.
 */
using UnityEngine;

public class TestObstacle : MonoBehaviour
{
	public PObstacleType Type;

	void Start ()
    {
		print("CurrentGame.CurrentLocationType " + CurrentGame.CurrentLocationType );
		GameObject obstacle = Singleton<PLevelBuilder>.Instance.GetObstacleFromPool(Type);
		obstacle.SetActive(true);
		// Parenting before zeroing localPosition puts the obstacle exactly on this object.
		obstacle.transform.parent = transform;
		obstacle.transform.localPosition = Vector3.zero;
	}
	
	void Update () 
	{
	
	}
}
