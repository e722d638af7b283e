/*
 * Quits the application whenever its OnClick method is called.
 */
using UnityEngine;

public class ExceptionButton : MonoBehaviour
{
    public void OnClick()
    {
        Application.Quit();
    }
}
