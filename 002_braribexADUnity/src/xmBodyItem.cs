/*
 * Drives a character body's look. Awake gathers the child mesh materials and their base color, and
 * HitEffect briefly tints them cyan. When a face renderer is set, Start runs an endless loop: it
 * blinks while the expression is Normal, waits 0.2 to 5 seconds, and sometimes switches to Happy
 * or Crazy. Those two revert to Normal after three seconds. Every face change goes through
 * SetFaceSpriteIndex, which shifts the face texture offset to one cell of a four-column sheet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class xmBodyItem : MonoBehaviour
{
    public Animator m_anim;

    public Transform m_headT;
    public Transform m_bodyT;
    public MeshRenderer m_FaceMat;
    public List<Material> m_materials = new List<Material>();
    public ExpressionType m_ExpressionType = ExpressionType.Normal;
    /// <summary>
    /// Base color read from the first material in Awake; NormalColor puts every material back to
    /// it.
    /// </summary>
    private Color color;


    void Awake()
    {
        MeshRenderer[] mrs = GetComponentsInChildren<MeshRenderer>();
        if (mrs.Length > 0)
        {
            foreach (MeshRenderer t in mrs)
            {
                // Renderer.material gives each renderer its own material instance, so tinting here
                // leaves shared material assets unchanged.
                m_materials.Add(t.material);
            }
        }
        if (m_materials[0].HasProperty("_Color"))
        {
            color = m_materials[0].color;
        }
    }
    IEnumerator Start()
    {
        if (m_FaceMat != null)
        {
            while (true)
            {
                if (m_ExpressionType == ExpressionType.Normal)
                {
                    StartCoroutine(FaceBlinkAnim(5));
                }
                // change expression
                yield return new WaitForSeconds(Random.Range(0.2f, 5f));
                // Integer Random.Range excludes the maximum, so 81..100 out of 1..100 gives a 20%
                // chance. rannum 1..3 then picks Happy, Crazy or, for 3, no change.
                if (Random.Range(1, 101) > 80)
                {
                    int rannum = Random.Range(1, 4);
                    if (rannum == 1)
                        StartCoroutine(Happy());
                    else if (rannum == 2)
                        StartCoroutine(Crazy());
                }
            }
        }
    }


    private void NormalColor()
    {
        foreach (Material m in m_materials)
        {
            m.color = color;
        }
    }
    /// <summary>
    /// 被击时闪下
    /// </summary>
    public void HitEffect()
    {
        foreach (Material m in m_materials)
        {
            m.color = Color.cyan;
        }
        // Cancelling first means a repeated hit extends the tint, instead of an earlier hit's
        // timer restoring the color early.
        CancelInvoke("NormalColor");
        Invoke("NormalColor", 0.2f);
    }

    public IEnumerator Sad()
    {
        if (m_FaceMat == null)
        {
            yield break;
        }

        m_ExpressionType = ExpressionType.Sad;
        SetFaceSpriteIndex(7);
        yield return null;
    }

    public IEnumerator Happy()
    {
        if (m_FaceMat == null)
        {
            yield break;
        }

        m_ExpressionType = ExpressionType.Happy;
        SetFaceSpriteIndex(6);
        yield return new WaitForSeconds(3f);

        StartCoroutine(Normal());
    }

    public IEnumerator Crazy()
    {
        if (m_FaceMat == null)
        {
            yield break;
        }

        m_ExpressionType = ExpressionType.Crazy;
        SetFaceSpriteIndex(5);
        yield return new WaitForSeconds(3f);

        StartCoroutine(Normal());
    }

    public IEnumerator Normal()
    {
        if (m_FaceMat == null)
        {
            yield break;
        }

        SetFaceSpriteIndex(0);
        m_ExpressionType = ExpressionType.Normal;
        yield return new WaitForSeconds(3f);
    }

    private void SetFaceSpriteIndex(int index)
    {
        // Cells are 0.25 wide and tall, four to a row. Index 5 gives x = 1*0.25 and y = 1*0.25;
        // index 3 gives (0.75, 0).
        float x = index < 4 ? index * 0.25f : index % 4 * 0.25f;
        float y = index < 4 ? 0 : index / 4 * 0.25f;
        m_FaceMat.material.SetTextureOffset("_MainTex", new Vector2(x, y));
    }

    public IEnumerator FaceBlinkAnim(int animNum)
    {
        int key = 0;
        // With animNum 5 this shows frames 0,1,2,3,4 and then 4,3,2,1,0, 30 ms apart, about 0.3
        // seconds in all.
        while (key < animNum)
        {
            yield return new WaitForSeconds(0.03f);
            SetFaceSpriteIndex(key);
            key++;
        }

        while (key > 0)
        {
            key--;
            yield return new WaitForSeconds(0.03f);
            SetFaceSpriteIndex(key);
        }
    }

}
