using UnityEngine;

public class AdjustScreen : MonoBehaviour
{
	private float defaultWidth;
	// Use this for initialization
	void Start ()
    {
        // 16 / 10 = 1.6; throws if no camera is tagged MainCamera.
        Camera.main.aspect = 1.6f;
	}
	
	void Update ()
    {
	}
}
