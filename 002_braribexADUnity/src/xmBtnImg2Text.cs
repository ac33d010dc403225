using UnityEngine;
using UnityEngine.UI;




public class xmBtnImg2Text : MonoBehaviour {

    /// <summary>
    /// 选中时背景图片
    /// </summary>
    public Image m_SelectImg;

    /// <summary>
    /// 按钮图片
    /// </summary>
    public Image m_IconImg;

    /// <summary>
    /// 按钮文字
    /// </summary>
    public Text m_Text;

}
