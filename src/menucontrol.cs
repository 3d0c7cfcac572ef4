/*
 * Play loads Scene1; Quit closes the built application and is ignored in the editor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menucontrol : MonoBehaviour
{
    public void Quit()
    {
        Application.Quit();

    }

    public void Play()
    {
        SceneManager.LoadScene("Scene1");
    }
}
