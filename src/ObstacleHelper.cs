using UnityEngine;

public class ObstacleHelper : MonoBehaviour 
{
	
	/// <summary>
	/// Исходная позиция препятствия
	/// </summary>
	private Vector3 _startPos;
	
	/// <summary>
	/// Исходные дочерние объекты
	/// </summary>
	private GameObject[] _childGameObjects;

	// Use this for initialization
	void Awake () 
	{
		//сохраняем старт позицию
		_startPos = transform.localPosition;
		
		// Children are cached once here, so ones added later are not hidden or shown again.
		var childCount = transform.childCount;
		
		_childGameObjects = new GameObject[childCount];
		for(int i = 0; i < childCount; i++)
		{
			_childGameObjects[i] = transform.GetChild(i).gameObject;
		}
	}
	
	void OnEnable()
	{
		// Reusing the obstacle by enabling it again restores its start position, collider and
		// visible parts.
		transform.localPosition = _startPos;
		if(collider) collider.enabled = true;
		//делаем видимыми дочерние объекты
		SetChildActive(true);
	}
	
	void OnTriggerEnter(Collider other)
	{
		Debug.Log("OnTriggerEnter " + other.name);
		// The collider is switched off first so a bump is announced only once until the obstacle
		// is enabled again.
		if(other.tag == "Player")
		{
			//отключаем коллайдер
			if(collider) collider.enabled = false;
			//задимливаем дочерние объекты
			SetChildActive(false);
			//шлем сообщение о том что наткнулись 
			Messenger.Broadcast("ObstacleBump");
		}
	}
	
	void SetChildActive(bool isActive)
	{
		for(int i = 0; i < _childGameObjects.Length; i++)
		{
			_childGameObjects[i].SetActive(isActive);
		}
	}
}
