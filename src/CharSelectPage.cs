/*
 * Lets the player swipe between character panels laid side by side under a scene object, and eases
 * the container to the current panel each frame. Awake spawns the gesture object and spaces the
 * children one screen width apart. The swipe handler is attached only while the page is enabled.
 */
using UnityEngine;

public class CharSelectPage : PageBase 
{
	public float Speed = 10f;
	
	private Transform _container;
	private int _currCharIndex = 0;
	
	void Awake()
	{
		AddGesture();
		
		GameObject container = GameObject.Find("Characters Container");
		if(container)
		{
			_container = container.transform;
			
			for(int i = 0; i < _container.childCount; i++)
			{
				Transform child = _container.GetChild(i);
				Vector3 pos = child.localPosition;
				pos.x = Screen.width * i;
				child.localPosition = pos;
			}
		}
	}
	
	protected override void OnEnable ()
	{
		base.OnEnable();
		Gesture.onSwipeE += OnSwipeE;
	}
	
	protected override void OnDisable ()
	{
		base.OnDisable();
		Gesture.onSwipeE -= OnSwipeE;
	}
	
	private void OnSwipeE (SwipeInfo sw)
	{
		if(Mathf.Abs(sw.direction.x) >= 100)
		{
			if(sw.direction.x > 0)
			{
				PrevCharacter();
			}
			else
			{
				NextCharacter();
			}
		}
	}	
	
	public void NextCharacter()
	{
		_currCharIndex++;
		// Clamped to the child range, so swiping past either end leaves the index on the first or
		// last panel.
		_currCharIndex = Mathf.Clamp(_currCharIndex, 0, _container.childCount - 1);
	}
	
	public void PrevCharacter()
	{
		_currCharIndex--;
		_currCharIndex = Mathf.Clamp(_currCharIndex, 0, _container.childCount - 1);
	}
	
	void Update () 
	{
		Vector3 desiredPos = new Vector3(-Screen.width * _currCharIndex, 0, 0);
		
		_container.localPosition = Vector3.Lerp(_container.localPosition, desiredPos, Time.deltaTime * Speed);
	}
}
