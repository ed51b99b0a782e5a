/*
 * Tells whether a screen point, by default the mouse, falls inside this object's rectangle.
 */
using UnityEngine;

public class Area : MonoBehaviour
{
    public bool isMouseInsideArea => isMouseInsideAreaWithOffset(Input.mousePosition);

    public bool isMouseInsideAreaWithOffset(Vector3 position)
    {
        return RectTransformUtility.RectangleContainsScreenPoint((RectTransform)transform, position);
    }
}
