#define LANG
using UnityEngine;
using System.Collections.Generic;

public class Language : MonoBehaviour
{
    public delegate void OnCallback(string languageId);
    private static OnCallback onChangeLanguage;
    public class Item
    {
        public string id;
        public string text;
    }

    public class LanguageGroup
    {
        public string id;

        public List<Item> items;

        public void Add(string id, string text)
        {
            Item item = new Item();
            item.id = id;
            item.text = text;

            if (items == null)
                items = new List<Item>();

            items.Add(item);
        }

        public string Get(string id)
        {
            for (int i = 0; items != null && i < items.Count; i++)
            {
                if (items[i].id == id)
                    return items[i].text;
            }

            return id;
        }
    }

#if LANG
    static LanguageGroup languageGroup;


    static List<LanguageGroup> languages;
#endif
    public static void Register(OnCallback callback)
    {
        onChangeLanguage += callback;

#if LANG
        if (languageGroup != null && callback != null)
            callback(languageGroup.id);
#endif
    }

    public static void ChangeLanguage(string languageId)
    {

#if LANG
        LanguageGroup group = GetLanguage(languageId);
        if (group == null)
            return;

        languageGroup = group;

        if (onChangeLanguage != null)
            onChangeLanguage(languageId);
#endif
    }

    public static void AddLanguage(string languageId)
    {
#if LANG
        LanguageGroup group = GetLanguage(languageId);
        if (group != null)
        {
            Debug.Log("Language already added");
            return;
        }

        group = new LanguageGroup();
        group.id = languageId;

        if (languages == null)
            languages = new List<LanguageGroup>();

        languages.Add(group);
#endif
    }

    public static void AddId(string languageId, string id, string text)
    {
#if LANG
        LanguageGroup language = GetLanguage(languageId);
        if (language == null)
        {
            Debug.Log("Can't add language, languageID=" + languageId + " doesn't exist");
            return;
        }

        language.Add(id, text);
#endif
    }

    static LanguageGroup GetLanguage(string languageId)
    {
#if LANG
        if (languages == null)
            return null;

        for (int i = 0; i < languages.Count; i++)
        {
            if (languages[i].id == languageId)
                return languages[i];
        }
#endif
        return null;
    }

    public static string Translate(string languageId, string id)
    {
#if LANG
        LanguageGroup language = GetLanguage(languageId);
        if (language == null)
        {
            Debug.Log("Can't find language: " + languageId);
            return id;
        }

        return language.Get(id);
#else
		return id;
#endif
    }
}
