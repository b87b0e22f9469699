// Stand-in for the Unity engine's UI (not Unity itself): the widgets hold what the scripts set; the
// host presses them by calling the scripts' handlers, as Unity's button events do.
using System;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f);
        float alpha = 1f, fadeTo = 1f, fadeSpeed;
        bool fadeUnscaled;

        // Moves the shown alpha to the target over the duration, in real time when asked.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeTo = alpha;
            fadeSpeed = duration > 0f ? Math.Abs(alpha - this.alpha) / duration : float.MaxValue;
            fadeUnscaled = ignoreTimeScale;
        }

        void Update()
        {
            float step = fadeSpeed * (fadeUnscaled ? Host.unscaledDeltaTime : Time.deltaTime);
            alpha = alpha < fadeTo ? Math.Min(alpha + step, fadeTo) : Math.Max(alpha - step, fadeTo);
        }
    }

    public class Slider : MonoBehaviour
    {
        float current, max = 1f;
        public float minValue;

        // Kept between minValue and maxValue.
        public float value { get => current; set => current = Math.Clamp(value, minValue, max); }
        public float maxValue { get => max; set { max = value; this.value = current; } }
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }
}
