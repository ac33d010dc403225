/*
 * Passes the button's OnClick on to the clickFunction event; a subscriber is required.
 */
using UnityEngine;

public class xmMessageItemClick : MonoBehaviour
{
    public event MessageItem.ClickFunction clickFunction;
    public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
    {
        clickFunction();
    }
}
