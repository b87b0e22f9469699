using UnityEngine;
using UnityEngine.SceneManagement;


public class MyMain : MonoBehaviour
{
    public string ready;
    // Start is called before the first frame update
    void Awake()
    {

        // The app version and ids passed here must match the zone id used in the calls below.
        AdColony.Configure(
          "1",                                           // App version 
          "YOUR_ADCOLONY_APP_ID",         // Get this from the AdColony Control Panel. This should not be kept secret.
          "YOUR_ADCOLONY_ZONE_ID");         // Get the Zone ID for the ad you want to use from the AdColony Control Panel. This should not be kept secret.
        
        Debug.Log("Initialized");

    }


    public void PlayAVideo()
    {
        // When no video is ready, AdColony is configured again instead of showing an ad, so a
        // later call can find one.
        if (!AdColony.IsVideoAvailable("YOUR_ADCOLONY_ZONE_ID"))
        {
            AdColony.Configure(
          "1",                                           // App version 
          "YOUR_ADCOLONY_APP_ID",         // Get this from the AdColony Control Panel. This should not be kept secret.
          "YOUR_ADCOLONY_ZONE_ID");         // Get the Zone ID for the ad you want to use from the AdColony Control Panel. This should not be kept secret.

            Debug.Log("Video Not Available");
        }
        else
        {  AdColony.ShowVideoAd("YOUR_ADCOLONY_ZONE_ID");
            Debug.Log("Play AdColony Video");
            
        }
    }


    void OnVideoFinished(bool ad_was_shown)
    {
        Debug.Log("On Video Finished");
    }

    public void CheckStatus(string zoneID)
    {
        ready = AdColony.StatusForZone(zoneID);


    }

    // Update is called once per frame
    void Update()
    {
        // Polls the zone status every frame into ready.
        CheckStatus("YOUR_ADCOLONY_ZONE_ID");
    }
}
