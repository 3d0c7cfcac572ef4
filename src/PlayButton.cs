using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayButton : MonoBehaviour
{
    GUIStyle style = new GUIStyle();
    GUIStyle titleStyle = new GUIStyle();
    // Start is called before the first frame update
    void Start()
    {
        style.fontSize = 50;
        // Color channels are 0 to 1, so 376 and 13 saturate to full values.
        style.normal.textColor = new Color(376 ,13 , 13, 0.35f);
        titleStyle.fontSize = 50;
        titleStyle.normal.textColor = new Color(1, 0, 0, 0.75f);
    }

    // Update is called once per frame
    void Update()
    {
    }

    // When the mouse is clicked down on a game object, the function OnMouseDown runs, which happens to load our main scene
    void OnMouseDown()
    {
        // OnMouseDown needs a collider on this object.
        SceneManager.LoadScene("Movement");
    }

    // Play button graphics
    void OnGUI()
    {
        // Rect positions are fixed pixels and do not scale with the screen size.
        GUI.Label(new Rect(500, 100, 100, 100), "MIDNIGHT NIGHTMARE IN THE GARDEN OF \n EVIL BLOOD MASSACRE 7: THE RECKONING", titleStyle);

        GUI.Label(new Rect(615, 650, 100, 100), "PLAY", style);
    }
}
