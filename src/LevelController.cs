/*
 * Shows one level's icon on the map from a User.Level record. A locked level gets the lock overlay
 * and the locked sprite, with its stars hidden. An unlocked level hides the lock and picks its
 * sprite from the star count. UpdateIcons also switches the click sound of the ButtonController on
 * the same GameObject. UpdateStars and ResetStars pass star data to the MapStarsController.
 * User.UpdateLevel calls UpdateIcons for every level, and calls ResetStars and then UpdateStars
 * only when highScore is set.
 */
using UnityEngine;

public class LevelController : MonoBehaviour
{
    public UI2DSprite           icon;
    public UI2DSprite           lockIcon;

    public Sprite               iconLocked;
    public Sprite               iconActive;
    public Sprite               iconWon;

    public MapStarsController   starsController;

    public void UpdateIcons(User.Level level)
    {
        if (level.locked)
        {
            UpdateSoundId(true);
            lockIcon.alpha = 1f;
            icon.sprite2D = iconLocked;
            starsController.Hide();
        }
        else
        {
            UpdateSoundId(false);
            lockIcon.alpha = 0f;

            // An unlocked level with zero stars shows iconActive and no stars. One or more stars
            // shows iconWon with the stars.
            if (level.stars == 0)
            {
                icon.sprite2D = iconActive;
                starsController.Hide();
            }
            else
            {
                starsController.Show();
                icon.sprite2D = iconWon;
            }
        }
    }

    void UpdateSoundId(bool locked)
    {
        // A ButtonController must be on this same GameObject. It is looked up again on every icon
        // update and is not cached.
        ButtonController button = GetComponent<ButtonController>();
        button.soundId = locked ? "close" : "play";
    }

    public void UpdateStars(User.Level level)
    {
        starsController.SetStars(level.stars);
    }

    public void ResetStars()
    {
        starsController.ResetStars();
    }
}
