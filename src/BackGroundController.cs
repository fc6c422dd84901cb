/*
 * Stretches this object's sprite on Start so it fills the main orthographic camera's view, scaling
 * x and y separately so the screen's aspect ratio is matched.
 */
using UnityEngine;


public class BackGroundController : MonoBehaviour
{
    private SpriteRenderer sr;
    // Use this for initialization
    private void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        ResizeSpriteToScree();

    }

    public void ResizeSpriteToScree()
    {
        Vector3 tmp = transform.localScale;

        float height = sr.bounds.size.y;
        float width = sr.bounds.size.x;

        float worldScreenHeight = Camera.main.orthographicSize * 2;
        // The view width follows from its height and the screen aspect; for example,
        // orthographicSize 5 on a 1920x1080 screen gives a view of 10 by about 17.8 units.
        float worldScreenWidth = worldScreenHeight * Screen.width / Screen.height;
        tmp.y = worldScreenHeight / height;
        tmp.x = worldScreenWidth / width;
        transform.localScale = tmp;
    }
}
