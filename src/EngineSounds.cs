using UnityEngine;
using UnityEngine.UI;

public class EngineSounds : MonoBehaviour {

	public AudioSource engineAudio;
	public AudioClip m_EngineIdling;
	public AudioClip m_EngineDriving;
	TankBodyMovement tankbodyMovement;
	
	private void Start ()
	{	
		tankbodyMovement = GetComponent<TankBodyMovement>();
	}
	
	private void Update ()
	{
		EngineAudio ();
	}
	
	
	/// <summary>
	/// Clips are swapped only on a change of state, so Play does not restart every frame. If the
	/// clip is neither one, it never switches.
	/// </summary>
	private void EngineAudio ()
	{
		// If the tank is slow or stationary...
		if (tankbodyMovement.velocity <5f)
		{
			// ... and if the audio source is currently playing the driving clip...
			if (engineAudio.clip == m_EngineDriving)
			{
				// ... change the clip to idling and play it.
				engineAudio.clip = m_EngineIdling;
				engineAudio.Play();
				engineAudio.volume = 0.2f;
			}
		}
		else
		{
			// Otherwise if the tank is moving and if the idling clip is currently playing...
			if (engineAudio.clip == m_EngineIdling)
			{
				// ... change the clip to driving and play.
				engineAudio.clip = m_EngineDriving;
				engineAudio.Play();
				engineAudio.volume = 0.2f;
			}
		}
	}
	
}
