using UnityEngine;

/// <summary>
/// Этот скрипт используется на всех объектах, которые предназначаются для
/// реализации отладки.
/// 
/// При старте скрипт выключает объект
/// </summary>
public class DebugObject : MonoBehaviour
{
	private void Awake()
	{
		// Debug objects are always hidden at start and must be enabled explicitly.
		gameObject.SetActive(false);
	}
}
