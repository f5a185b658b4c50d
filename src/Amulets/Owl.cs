using UnityEngine;

namespace Amulets
{
	/// <summary>
	/// The keeper's owl beside the player: shown while its object is active.
	/// </summary>
	public class Owl : MonoBehaviour
	{
		public bool IsActive
		{
			get { return gameObject.activeSelf; }
		}

		public void In()
		{
			gameObject.SetActive(true);
		}

		public void Out()
		{
			gameObject.SetActive(false);
		}
	}
}
