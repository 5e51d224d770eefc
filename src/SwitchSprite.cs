/*
 * Shows a sprite picked by name and picks it again each time the language changes. The component's
 * id is passed through Language.Translate, and the result is matched against sprite asset names.
 * Translate returns the id itself when it has no text for it.
 */
using UnityEngine;

public class SwitchSprite : MonoBehaviour
{
    UI2DSprite sprite;
    public string id;

    public Sprite[] sprites;
    bool registered;

    void Awake()
    {
        // The sprite is fetched before Register, because Language.Register calls back at once when
        // a language is already set.
        GetSprite();
        Register();
    }

    public void Register()
    {
        // The flag stops a second subscription, which would run OnChangeLanguage twice.
        if (registered)
            return;

        Language.Register(OnChangeLanguage);
        registered = true;
    }

    void OnChangeLanguage(string languageId)
    {
        Set(Language.Translate(languageId, id));
    }

    void GetSprite()
    {
        if (sprite != null)
            return;

        sprite = GetComponent<UI2DSprite>();
    }

    public void Set(string id)
    {
        GetSprite();
        Sprite sprite = Get(id);
        // When no sprite has that name, the current one stays.
        if (sprite == null)
            return;

        this.sprite.sprite2D = sprite;
    }

    public Sprite Get(string id)
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            if (sprites[i].name == id)
                return sprites[i];
        }

        return null;
    }
}
