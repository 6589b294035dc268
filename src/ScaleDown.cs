/*
 * Tweens this object's scale to zero over one second on start.
 */
using UnityEngine;
using DG.Tweening;

public class ScaleDown : MonoBehaviour
{
    void Start()
    {
        transform.DOScale(Vector3.zero, 1f);
    }
}
