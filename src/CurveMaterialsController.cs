using UnityEngine;

/// <summary>
/// Bends the horizon: while BendRuntime, Offset.x swings between -MaxBend and MaxBend over time.
/// The sky (GameSky) follows it.
/// </summary>
public class CurveMaterialsController : Singleton<CurveMaterialsController>
{
	public bool BendRuntime;
	public float MaxBend = 5f;
	public Vector2 Offset;

	// Radians a second: one full swing takes about a minute.
	private const float SwingSpeed = 0.1f;

	void Update()
	{
		if (BendRuntime)
		{
			Offset = new Vector2(Mathf.Sin(Time.time * SwingSpeed) * MaxBend, 0f);
		}
	}
}
