using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class buttonscript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnMainMenuPressed()
    {
        // Only logs a message; the menu button does nothing else here.
        print("Hi");
    }
}
