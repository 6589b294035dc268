/*
 * Highlights one child button by enlarging it, while restoring every other child to a shared base
 * size.
 */
using UnityEngine;

public class ButtonFunctions : MonoBehaviour
{
    Vector2 scaledSize = new Vector2(190f, 190f);

    private Vector2 originalButtonSize;

    void Start()
    {
        // Child 0's size at start becomes the base size for all children.
        originalButtonSize = transform.GetChild(0).GetComponent<RectTransform>().sizeDelta;
    }

    public void ScaleUp(int index)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<RectTransform>().sizeDelta = originalButtonSize;
        }
        // Adds 40 on each axis, so a 150 by 150 button becomes 190 by 190.
        transform.GetChild(index).GetComponent<RectTransform>().sizeDelta = originalButtonSize + new Vector2(40f, 40f);
    }
}
