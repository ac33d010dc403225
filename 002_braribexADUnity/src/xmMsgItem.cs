/*
 * Plays show and hide animations for one message entry, with an optional sound on show.
 */
using UnityEngine;
using UnityEngine.UI;

public class xmMsgItem : MonoBehaviour {
    public Text m_text;

    public Animator anim;
    public Button m_button;
    public Image m_img;

    public AudioSource ass;

    void Awake()
    {
        // Replaces any Inspector value with this object's own components. ass may end up null,
        // which Show allows for.
        ass = GetComponent<AudioSource>();
        m_img = GetComponent<Image>();
    }

    public void Show()
    {
        if(ass != null)
         ass.Play();
        anim.Play("MessageShow");
    }

    public void SetContent(string value)
    {
        m_text.text = value;

    }


    void OnEnable()
    {
        Hide();
    }

    public void Hide()
    {
        // Skips the hide animation when the text is already fully transparent.
        if (m_text.color.a != 0.0f)
        {
            anim.Play("MessageHide");
        }
    }

}
