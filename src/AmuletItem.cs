/*
 * Shows one amulet as a colored icon, whose fill follows the amulet's remaining time from
 * AmuletManager, over a black-and-white copy. OnEnable finds both sprites, the Type setter picks
 * their images, and Update refreshes the fill every frame.
 */
using UnityEngine;

public class AmuletItem : MonoBehaviour
{

	private UISprite Icon1;
	private UISprite Icon2;

	private AmuletType _type;
	public AmuletType Type {
		get { return this._type; }
		// OnEnable must have found both sprites before this runs. An enum value with no case keeps
		// the previous sprite names.
		set {
			this._type = value;

			switch (this._type) {
			case AmuletType.Keeper:
				Icon1.spriteName = "paw_owl";
				Icon2.spriteName = "paw_owl_bw";
				break;

			case AmuletType.Invincibility:
				Icon1.spriteName = "paw_elephant";
				Icon2.spriteName = "paw_elephant_bw";
				break;

			case AmuletType.Magnet:
				Icon1.spriteName = "paw_lizard";
				Icon2.spriteName = "paw_lizard_bw";
				break;

			case AmuletType.Score2X:
				Icon1.spriteName = "paw_hedgehog";
				Icon2.spriteName = "paw_hedgehog_bw";
				break;

			}

			this.Icon1.MakePixelPerfect ();
			this.Icon2.MakePixelPerfect ();
		}

	
	}

	void Update ()
	{ 
		this.Icon1.fillAmount = Singleton<AmuletManager>.Instance.GetAmuletTimeCoef (Type);
	}

	void OnEnable ()
	{
	
		if (Icon1 == null) {
			Icon1 = GetComponent<UISprite> ();
		}

		if (Icon2 == null) {
			// The grey copy is expected on a child object named "Sprite".
			Icon2 = transform.FindChild ("Sprite").GetComponent<UISprite> ();
		}
	}
}
