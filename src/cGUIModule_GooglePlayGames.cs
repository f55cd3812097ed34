using UnityEngine;

/// <summary>
/// Main menu widget for Google Play Games sign-in and cloud saves. Only in the Android scenes.
/// </summary>
public class cGUIModule_GooglePlayGames : MonoBehaviour
{
    public cGUIButton mButton;
    public cGUIButton mButton_CloudSave;

    public void fullyInit(cWindow windowIn)
    {
        Transform t = transform.Find("button");
        if (t) mButton = windowIn.button_CreateFromUIImageTransform(t);
        t = transform.Find("buttonCloudSave");
        if (t) mButton_CloudSave = windowIn.button_CreateFromUIImageTransform(t);
    }

    public void setActive(bool valIn, bool immediateIn)
    {
        gameObject.SetActive(valIn);
    }
}
