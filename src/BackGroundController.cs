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

        float width = sr.bounds.size.y;
        float height = sr.bounds.size.x;

        float worldScreenHeight = Camera.main.orthographicSize * 2;
        float worldScreenWidth = worldScreenHeight * Screen.width / Screen.height;
        tmp.y = worldScreenHeight / width;
        tmp.x = worldScreenWidth / height;
        transform.localScale = tmp;
    }
}
