using UnityEngine;
using DG.Tweening;

public class ScaleDown : MonoBehaviour
{
    /// <summary>
    /// Shrinks to zero over one second on spawn. The object itself stays in the scene.
    /// </summary>
    void Start()
    {
        transform.DOScale(new Vector3(0, 0, 0), 1f);
    }
}
