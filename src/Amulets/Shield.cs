using UnityEngine;

namespace Amulets
{
	/// <summary>
	/// The invincibility shield around the player: shown while its object is active.
	/// </summary>
	public class Shield : MonoBehaviour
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

		/// <summary>
		/// Switched off at once when the player dies.
		/// </summary>
		public void Off()
		{
			gameObject.SetActive(false);
		}
	}
}
