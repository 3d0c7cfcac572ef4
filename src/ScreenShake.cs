/*
 * Jumps the main camera's local position to a random offset every timeBetweenShake seconds from
 * the moment Shake is called, then after shakeTime stops and returns it to zero.
 */
using UnityEngine;

public class ScreenShake : MonoBehaviour
{
    private Camera mainCam;
    private float camOffsetX;
    private float camOffsetY;
    private float shakeDeviation;
    public float timeBetweenShake;

    private void Awake()
    {
        mainCam = Camera.main;
    }

    public void Shake(float shakeTime, float _shakeDeviation)
    {
        shakeDeviation = _shakeDeviation;
        InvokeRepeating("BeginShake", 0f, timeBetweenShake);
        Invoke("EndShake", shakeTime);
    }

    private void BeginShake()
    {
        camOffsetX = Random.Range(-shakeDeviation, shakeDeviation);
        camOffsetY = Random.Range(-shakeDeviation, shakeDeviation);
        mainCam.transform.localPosition = new Vector3(camOffsetX, camOffsetY, 0);
    }

    private void EndShake()
    {
        // Cancelling first stops a queued BeginShake from moving the camera again after the reset.
        CancelInvoke("BeginShake");
        mainCam.transform.localPosition = Vector3.zero;
    }
}
