// Small working replacement for the EZCameraShake package (not the package itself), written from the
// game's calls: ShakeOnce shakes the camera that carries this script.
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShaker : MonoBehaviour
    {
        public static CameraShaker Instance;
        Vector3 restPosition, from, to;
        float magnitude, roughness, fadeIn, fadeOut, elapsed, phase;
        bool shaking;

        void Awake()
        {
            Instance = this;
            restPosition = transform.localPosition;
        }

        // The strength rises to magnitude over fadeInTime and falls to nothing over fadeOutTime.
        public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            this.magnitude = magnitude;
            this.roughness = roughness;
            fadeIn = fadeInTime;
            fadeOut = fadeOutTime;
            elapsed = phase = 0f;
            from = Vector3.zero;
            to = RandomOffset();
            shaking = true;
        }

        void Update()
        {
            if (!shaking) return;
            elapsed += Time.deltaTime;
            if (elapsed >= fadeIn + fadeOut)
            {
                shaking = false;
                transform.localPosition = restPosition;
                return;
            }
            float strength = elapsed < fadeIn ? magnitude * elapsed / fadeIn : magnitude * (1f - (elapsed - fadeIn) / fadeOut);
            // A new random point every 1/roughness seconds, so a rougher shake changes faster.
            phase += Time.deltaTime * roughness;
            while (phase >= 1f)
            {
                phase -= 1f;
                from = to;
                to = RandomOffset();
            }
            transform.localPosition = restPosition + (from + (to - from) * phase) * strength;
        }

        static Vector3 RandomOffset() => new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
    }
}
