/*
 * Copies the serialized depth texture mode onto the attached Camera on Awake and again each time
 * the Inspector value changes.
 */
using UnityEngine;

public class CameraDepthTextureMode : MonoBehaviour
{
    [SerializeField]
    private DepthTextureMode depthTextureMode;

    private void OnValidate()
    {
        SetCameraDepthTextureMode();
    }

    private void Awake()
    {
        SetCameraDepthTextureMode();
    }

    private void SetCameraDepthTextureMode()
    {
        GetComponent<Camera>().depthTextureMode = depthTextureMode;
    }
}
