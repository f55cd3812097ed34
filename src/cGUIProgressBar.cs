/*
 * Shows value/max as the object's X scale, clamped to 0..1; a max of zero or less gives an empty
 * bar.
 */
using UnityEngine;

public class cGUIProgressBar : MonoBehaviour
{
    public void setImmediate(float valueIn, float maxIn)
    {
        float ratio = (maxIn > 0f) ? Mathf.Clamp01(valueIn / maxIn) : 0f;
        Vector3 s = transform.localScale;
        transform.localScale = new Vector3(ratio, s.y, s.z);
    }
}
