using UnityEngine;

/// <summary>
/// Unity needs this class name to match the file name to attach it.
/// </summary>
public class SceneSwapper : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
