/*
 * Cycles a light sprite on a 20 second loop: the togreen animation plays at the start, tored after
 * 10 seconds, and the cycle restarts after 20. The go object fades in on green and fades out on
 * red. Start places each light at a random point of the cycle.
 */
using System;
using UnityEngine;

[Serializable]
public partial class SemaforScript : MonoBehaviour
{
    private PackedSprite sprite;
    public float timer;
    public int stan;
    public GameObject go;
    public RageSpline goRS;

    public SemaforScript()
    {
    }

    public virtual void Start()
    {
        sprite = (PackedSprite) GetComponent(typeof(PackedSprite));
        // Integer Random.Range gives a value from 0 to 19. A value of 0 leaves stan at 0, 1 to 10
        // set stan to 1, and 11 to 19 set stan to 2. For example, 15 starts in the red phase and
        // resets 5 seconds later. Start plays no animation, so a light that starts in phase 1 or 2
        // keeps its initial sprite and go state until the next change.
        timer = UnityEngine.Random.Range(0, 20);
        if (timer > 0f)
        {
            stan = 1;
        }
        if (timer > 10f)
        {
            stan = 2;
        }
        goRS = (RageSpline) go.GetComponent("RageSpline");
    }

    public virtual void Update()
    {
        timer += Time.deltaTime;
        if ((timer > 0f) && (stan == 0))
        {
            sprite.DoAnim("togreen");
            stan = 1;
            StartCoroutine_Auto(ShowGO());
        }
        if ((timer > 10f) && (stan == 1))
        {
            stan = 2;
            sprite.DoAnim("tored");
            StartCoroutine_Auto(HideGO());
        }
        if ((timer > 20f) && (stan == 2))
        {
            stan = 0;
            timer = 0f;
        }
    }

    public virtual void Main()
    {
    }

    /// <summary>
    /// Switches the go sign on and fades its alpha in over a second.
    /// </summary>
    public virtual System.Collections.IEnumerator ShowGO()
    {
        go.SetActiveRecursively(true);
        float alpha = 0f;
        while (alpha < 1f)
        {
            alpha = Mathf.Clamp01(alpha + Time.deltaTime);
            Color color = go.renderer.material.color;
            color.a = alpha;
            go.renderer.material.color = color;
            yield return null;
        }
    }

    /// <summary>
    /// Fades the go sign out over a second, then switches it off.
    /// </summary>
    public virtual System.Collections.IEnumerator HideGO()
    {
        float alpha = 1f;
        while (alpha > 0f)
        {
            alpha = Mathf.Clamp01(alpha - Time.deltaTime);
            Color color = go.renderer.material.color;
            color.a = alpha;
            go.renderer.material.color = color;
            yield return null;
        }
        go.SetActiveRecursively(false);
    }
}
