/*
 * Opens the configured url through the platform's URL handler when the button is released.
 */
using UnityEngine;

public class LoadPDF : MonoBehaviour 
{
    public string url;

    public void ButtonUpEvent()
    {
        print("ButtonUpEvent()");
        Application.OpenURL(url);
    }
}
