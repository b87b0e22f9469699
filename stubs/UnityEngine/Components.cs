// Stand-in for the Unity engine (not Unity itself): sound, art and navigation parts that hold what
// the scripts set, with no device behind them, and a sign-in that no account answers.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class Renderer : Component { }

    public class NavMeshAgent : Behaviour
    {
        public float speed;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    // Google Play sign-in is a sign-in service and is not rebuilt: no account ever signs in.
    public static class Social
    {
        public static ILocalUser localUser { get; } = new LocalUser();

        sealed class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback)
            {
                Debug.Log("Sign-in asked: no account signed in");
                callback(false);
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}
