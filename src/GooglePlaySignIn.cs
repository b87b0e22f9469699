using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class GooglePlaySignIn : MonoBehaviour {


    // Use this for initialization
    void Awake()
    {
        // The sign-in result is ignored, and a failed attempt is neither retried nor reported.
        Social.localUser.Authenticate(success =>
        {
        });
    }

    void Start () {
    }

    // Update is called once per frame
    void Update () {
    }
}
