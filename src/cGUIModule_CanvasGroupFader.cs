/*
 * A component that, after requestFade, lerps its CanvasGroup alpha from a start value to 1 over a
 * set time, stepped in Update each frame. A CanvasGroup is added when the object has none.
 */
using UnityEngine;

/// <summary>
/// Fades the CanvasGroup of its object up to full alpha.
/// </summary>
public class cGUIModule_CanvasGroupFader : MonoBehaviour
{
    public const float DEF_FADE_TIME = 0.25f;

    CanvasGroup mCanvasGroup;
    float mFade_From;
    float mFade_Time;
    float mFade_Elapsed;
    bool mIsFading;

    void Awake()
    {
        canvasGroup_Ensure();
    }

    void canvasGroup_Ensure()
    {
        if (mCanvasGroup != null) return;
        mCanvasGroup = GetComponent<CanvasGroup>();
        if (mCanvasGroup == null) mCanvasGroup = gameObject.AddComponent<CanvasGroup>();
    }

    public void requestFade()
    {
        requestFade(0f, DEF_FADE_TIME);
    }

    public void requestFade(float fromIn, float timeIn)
    {
        canvasGroup_Ensure();
        mFade_From = fromIn;
        mFade_Time = timeIn;
        mFade_Elapsed = 0f;
        mIsFading = true;
        // Set at once so the start value shows before the first Update.
        mCanvasGroup.alpha = fromIn;
    }

    void Update()
    {
        if (!mIsFading) return;
        mFade_Elapsed += Time.deltaTime;
        // A zero or negative time finishes on the first Update; with the default 0.25 s, 0.1 s in
        // gives t 0.4 and alpha 0.4 from a start of 0.
        float t = (mFade_Time > 0f) ? Mathf.Clamp01(mFade_Elapsed / mFade_Time) : 1f;
        mCanvasGroup.alpha = Mathf.Lerp(mFade_From, 1f, t);
        if (t >= 1f) mIsFading = false;
    }
}
