/*
 * Shows on a UI2DSprite the sprite chosen by id from the inspector list. Get returns the first
 * item whose id matches, or logs and returns null. Set leaves the sprite as it is when there is no
 * match or the item has no sprite.
 */
using UnityEngine;

public class SwitchButtonController : MonoBehaviour
{
    [System.Serializable]
    public class SpriteItem
    {
        public string id;
        public Sprite sprite;
    }

    public UI2DSprite sprite;
    public SpriteItem[] items;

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

        sprite.sprite2D = item.sprite;
    }

    public SpriteItem Get(string id)
    {
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].id == id)
                return items[i];
        }

        Debug.Log("There's no item named " + id);
        return null;
    }
}
