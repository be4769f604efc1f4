/*
 * Keeps an effect alive until the Animator on its first child reaches 95% of its current layer-0
 * state, checking once per frame, then destroys the effect object.
 */
using UnityEngine;
using System.Collections;

public class EffectDestroy : MonoBehaviour
{
    Animator m_anim;

    void Start()
    {
        m_anim = transform.GetChild(0).GetComponent<Animator>();
        StartCoroutine("TimeToDestroy");
    }

    IEnumerator TimeToDestroy()
    {
        AnimatorStateInfo anim;
        do
        {
            yield return null;
            anim = m_anim.GetCurrentAnimatorStateInfo(0);
        }
        while (anim.normalizedTime < 0.95f);
        Destroy(gameObject);
    }
}
