/*
 * Clicking this object's collider loads the "Title Screen" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class mainmenubutton : MonoBehaviour
{
    public void OnMouseDown()
    {
        SceneManager.LoadScene("Title Screen");
    }

}
