/*
 * Empty component whose Start does nothing.
 */
using UnityEngine;

public class GameplayController : MonoBehaviour
{
    void Start()
    {
        
    }
}
