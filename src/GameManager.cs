/*
 * Holds the level size used by the camera clamp, and through Instance, set in Start, passes
 * screen-shake requests to its ScreenShake component.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static float LEVELWIDTH = 20f;
    public static float LEVELHEIGHT = 17f;
    private ScreenShake screenShake;
    public static GameManager Instance;
    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
        screenShake = GetComponent<ScreenShake>();
    }

    public void ShakeScreen(float shakeTime, float _shakeDeviation){
        screenShake.Shake(shakeTime, _shakeDeviation);
    }
}
