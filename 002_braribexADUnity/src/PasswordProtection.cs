/*
 * Checks a password when Return is pressed. A match with the controller's LoginPassword sets the
 * shared StartMenuController.PasswordAccepted flag. A non-empty attempt is cleared whether it
 * matched or not, and an empty one only logs a message.
 */
using UnityEngine;

public class PasswordProtection : MonoBehaviour
{
    protected bool termsAccepted;
    protected string passwordInput = string.Empty;
    public StartMenuController controller;

    private void Start()
    {
        passwordInput = string.Empty;
    }

    private void Update()
    {
        passwordInput += Input.inputString.Replace("\n", string.Empty);
        if (Input.GetKeyDown(KeyCode.Return))
        {
            CheckPassword();
        }
    }

    private void CheckPassword()
    {
        // Without an assigned controller, pressing Return does nothing.
        if (controller != null)
        {
            if (passwordInput.Length > 0)
            {
                if (passwordInput == controller.LoginPassword)
                {
                    StartMenuController.PasswordAccepted = true;
                }
                else 
                {  
                    Debug.Log("Invalid Password.");
                }
                passwordInput = string.Empty;
            }
            else
            {
                Debug.Log("You must enter a password to play.");
            }
        } 
    }
}
