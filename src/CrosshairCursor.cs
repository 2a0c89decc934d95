using UnityEngine;

public class CrosshairCursor : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Follows the mouse in world space.
        Vector2 mouseCursorPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = mouseCursorPos;
    }
}
