/*
 * Sets a UILabel's text to the translation of its id each time the language changes. It subscribes
 * only once. The label is fetched before Register, because Language.Register may call back right
 * away.
 */
using UnityEngine;

public class SwitchText : MonoBehaviour
{
    UILabel label;
    public string id;

    bool registered;

    void Awake()
    {
        GetLabel();
        Register();
    }

    public void Register()
    {
        if (registered)
            return;

        Language.Register(OnChangeLanguage);
        registered = true;
    }

    void OnChangeLanguage(string languageId)
    {
        Set(Language.Translate(languageId, id));
    }

    void GetLabel()
    {
        if (label != null)
            return;

        label = GetComponent<UILabel>();
    }

    public void Set(string text)
    {
        GetLabel();
        label.text = text;
    }
}
