/*
 * Relays the button's OnClick to the clickFunction event; a subscriber is required.
 */
using UnityEngine;

public class xmMessageBoxClick : MonoBehaviour
{
    public event MessageItemLuckyBox1.ClickFunction clickFunction;
    public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
    {
        clickFunction();
    }
}
