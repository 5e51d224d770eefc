/*
 * Like SwitchButtonController, but it finds its UI2DSprite on its own GameObject and can step
 * through ids in order. GetSprite fetches the sprite once and caches it.
 */
using UnityEngine;

public class SwitchElement : MonoBehaviour
{
    [System.Serializable]
    public class SpriteItem
    {
        public string id;
        public Sprite sprite;
    }

    UI2DSprite sprite;
    public string id;
    public SpriteItem[] items;


    void Awake()
    {
        GetSprite();
    } 

    /// <summary>
    /// Get Sprite
    /// </summary>
    void GetSprite()
    {
        if (sprite != null)
            return;

        sprite = GetComponent<UI2DSprite>();
    }

    /// <summary>
    /// Set a sprite by ID
    /// </summary>
    public void Set(string id)
    {
        SpriteItem item = Get(id);
        if (item == null)
            return;

        if (item.sprite == null)
        {
            Debug.Log("There's no sprite assigend to item named " + id);
            return;
        }
        
        // Fetching here lets Set work even when it runs before Awake.
        GetSprite();
        sprite.sprite2D = item.sprite;
    }

    /// <summary>
    /// Get SpriteItem by ID
    /// </summary>
    public SpriteItem Get(string id)
    {
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].id == id)
                return items[i];
        }

        Debug.Log("There's no item named " + id + " in " + name);
        return null;
    }

    /// <summary>
    /// Gets the item index by Id.
    /// </summary>
    private int GetIndex(string id)
    {
        for (int i = 0; i < items.Length; i++)
        {
            // Only the first item with a matching id counts.
            if (items[i].id == id)
                return i;      
        }

        return -1;
    }

    /// <summary>
    /// Gets the next sprite ID.
    /// </summary>
    public string GetNextId(string id)
    {
        // An empty list or an unknown id gives null. Unlike Get, GetNextId logs nothing.
        if (items.Length == 0)
            return null;

        int index = GetIndex(id);

        if (index == -1)
        {
            return null;
        }
        else
        {
            index++;
            // The index wraps around to the start. With three items and the id at index 2, 3 % 3
            // gives 0, so the first item's id comes back.
            index = index % items.Length;
            return items[index].id;
        }
    }
}
