using UnityEngine;

// "Title": the older PageBase pages. The title page opens with the popup background and its back
// button, its camera slides in; "Characters" opens the character page, which swipes between heroes.
public static partial class SceneBuilder
{
	static void BuildTitle()
	{
		RegisterGesture();
		BuildPopupPool();

		var title = Node("TitlePage", (Transform)null).AddComponent<TitlePage>();
		var root = Node("UI Root", title.gameObject);
		Node("Camera", root).AddComponent<Camera>();
		title.MaxSelectedSprite = Sprite("MaxSelected", root, "hero_selected");
		title.LinaSelectedSprite = Sprite("LinaSelected", root, "hero_selected");
		Button("Max", root, title.SelectMax);
		Button("Lina", root, title.SelectLina);

		var chars = Inactive(Node("CharSelectPage", (Transform)null)).AddComponent<CharSelectPage>();
		var charsRoot = Node("UI Root", chars.gameObject);
		Node("Camera", charsRoot).AddComponent<Camera>();
		var container = Node("Characters Container", chars.gameObject);
		Node("CharacterMax", container);
		Node("CharacterLina", container);
		Button("Characters", root, () => chars.gameObject.SetActive(true));
	}
}
