using UnityEngine;

public class CameraControll : MonoBehaviour {

    public float speed;

	// Update is called once per frame
	void Update ()
    {
        // Scrolls at speed units per second, smoothed against frame spikes.
        transform.Translate(Vector3.right * Time.smoothDeltaTime * speed);
    }
}
