/*
 * Animates a single star. ResetFilling empties the star and sets the complete sprite. SetFilling
 * sets the fill amount. SetComplete shows the full sprite and enters Effect. While in Effect,
 * Update drives the effect's alpha and scale from curves. When the effect ends, Update sets Done
 * and calls the stored callback once.
 */
using UnityEngine;

public class StarController : MonoBehaviour
{
    public delegate void Callback();
    public enum State
    {
        Empty,
        Filling,
        Effect,
        Done
    }

    Callback callback;
    public UI2DSprite icon;
    public UI2DSprite effect;

    public Sprite spriteFull;
    public Sprite spriteComplete;

    State state;
    public AnimationCurve alphaCurve;
    public AnimationCurve effectAlpha;
    public AnimationCurve effectScale;

    float time;
    float lapseScale;

    void Start ()
    {
        // The effect lasts until the last key of effectScale, so that curve needs at least one
        // key. For example, a last key at 0.5 gives a half-second effect.
        lapseScale = effectScale.keys[effectScale.keys.Length - 1].time;
    }
    // Update is called once per frame
    void Update()
    {
        if (state == State.Effect)
        {
            time += Time.deltaTime;
            float t = time / lapseScale;

            // Clamping makes the last frame show the curves' end values. With lapseScale 0.5 and
            // time 0.52, t is 1 and not 1.04.
            if (t > 1f) t = 1f;
            effect.alpha = effectAlpha.Evaluate(t);
            effect.transform.localScale = Vector3.one * effectScale.Evaluate(t);
            if (time > lapseScale)
            {
                // State becomes Done before the callback runs, so later frames skip this branch
                // and the callback fires once.
                state = State.Done;
                if (callback != null) callback();
            }
        }
    }

    public void ResetFilling()
    {
        state = State.Empty;
        time = 0f;
        SetFilling(0f);
        icon.sprite2D = spriteComplete;

        effect.alpha = 0f;
        effect.transform.localScale = Vector3.one;
    }

    public void SetFilling(float filling)
    {
        icon.fillAmount = filling;
    }

    public void SetComplete(Callback callback)
    {
        // A second call replaces the earlier callback and restarts the timer.
        this.callback = callback;
        time = 0f;
        state = State.Effect;

        icon.sprite2D = spriteFull;
        icon.fillAmount = 1f;
    }
}
