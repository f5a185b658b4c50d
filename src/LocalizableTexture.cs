/*
 * On start, shows RussianTexture when the app language is Russian and EnglishTexure otherwise, at
 * pixel-perfect size.
 */
using UnityEngine;

public class LocalizableTexture : MonoBehaviour
{
    public Texture RussianTexture;

    public Texture EnglishTexure;

	void Start ()
    {
        UITexture texture = GetComponent<UITexture>();

        texture.mainTexture = (AppSettings.Language == SystemLanguage.Russian) ? RussianTexture : EnglishTexure;

        texture.MakePixelPerfect();
    }
}
