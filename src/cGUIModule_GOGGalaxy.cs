using UnityEngine;
using TMPro;

/// <summary>
/// Main menu widget that shows whether GOG Galaxy is connected.
/// </summary>
public class cGUIModule_GOGGalaxy : MonoBehaviour
{
    public cWindow mParentWindow;
    public TextMeshProUGUI mText;

    public void fullyInit(cWindow windowIn)
    {
        mParentWindow = windowIn;
        Transform t = transform.Find("text");
        if (t) mText = t.GetComponent<TextMeshProUGUI>();
    }

    public void setActive(bool valIn, bool immediateIn)
    {
        gameObject.SetActive(valIn);
        if (valIn && mText) mText.text = cGOG.getTextForMainMenuWidget();
    }
}
