using UnityEngine;


public class AmuletGlow : MonoBehaviour {

	public float Speed = 1f;

	Color _glowColor;
	float _step;


	// Use this for initialization
	void Start () {
		_glowColor = renderer.material.GetColor("_GlowColor");
		// A random phase keeps amulets from pulsing in step.
		_step = Random.Range(0f, 100f);
	}
	
	// Update is called once per frame
	void Update () {
		// Maps sine's -1..1 onto alpha 0..1.
		_glowColor.a = Mathf.Sin(_step) * 0.5f + 0.5f;
		_step += 0.01f * Speed;
		renderer.material.SetColor("_GlowColor", _glowColor);
	}
}
