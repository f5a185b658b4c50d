/*
 * Each frame slides the sky along local x by remapping the curve controller's Offset.x from
 * -MaxBend..MaxBend into BoundsX. It does nothing while no controller instance exists.
 */
using UnityEngine;

public class GameSky : MonoBehaviour
{
    public Vector2 BoundsX = new Vector2(-2f, 2f);
	
	// Update is called once per frame
	void Update () {
        if (Singleton<CurveMaterialsController>.Instance)
        {
            var pos = transform.localPosition;
		    var b = Singleton<CurveMaterialsController>.Instance.MaxBend;
            pos.x = Singleton<CurveMaterialsController>.Instance.Offset.x.Remap(-b, b, BoundsX.x, BoundsX.y);
            transform.localPosition = pos;
        }
	}
}
