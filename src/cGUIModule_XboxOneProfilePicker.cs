using UnityEngine;

/// <summary>
/// Main menu widget for choosing the Xbox One profile. Only in the Xbox One scenes.
/// </summary>
public class cGUIModule_XboxOneProfilePicker : MonoBehaviour
{
    public cGUIButton mButton;

    public void fullyInit(cWindow windowIn)
    {
        Transform t = transform.Find("button");
        if (t) mButton = windowIn.button_CreateFromUIImageTransform(t);
    }

    public void setActive(bool valIn, bool immediateIn)
    {
        gameObject.SetActive(valIn);
    }
}
