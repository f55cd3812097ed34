/*
 * Shows the running speedrun clock, active only when speedrun mode is set and anchored at the
 * top-right corner. Each Update adds the frame time to the shared seconds counter and carries
 * overflow into minutes and hours. sync then rewrites the text.
 */
using UnityEngine;
using TMPro;

public class cWindow_SpeedRunWindow : cWindow
{
    public TextMeshProUGUI mText;

    private void Awake()
    {
        mOriginalLocalScale = this.transform.localScale;
        mWindowType = WINDOWTYPE_NORMAL;
    }

    // Start is called before the first frame update
    void Start()
    {
        setActive(cGameSettings.MODE_SPEEDRUN, true);
    }

    public override void fullyInit ()
    {
        if(mHasFullyInit)
        {
            return;
        }
        mHasFullyInit = true;

        // An anchor of 1,1 places the window at the top-right corner.
        mPositionAnchorX = 1f;
        mPositionAnchorY = 1f;
        windowPosition_Set();
    }

    public override void onActivated()
    {

    }

    public override void onDeactivated()
    {

    }

    public void sync()
    {
        if (!mIsActive)
        {
            return;
        }
        fullyInit();

        // Each field is zero-padded to two digits, and the seconds are truncated to whole seconds.
        // For example, 1 h 5 m 9.7 s shows as 01:05:09.
        mText.text = "Speedrun v" + 1f + "\n" +cUtil.intToFormattedString_AddZerosInfront(cGameSettings.SPEEDRUN_TIME_H, 2) + ":" + 
            cUtil.intToFormattedString_AddZerosInfront(cGameSettings.SPEEDRUN_TIME_M, 2) + ":" +
            cUtil.intToFormattedString_AddZerosInfront((int)cGameSettings.SPEEDRUN_TIME_S, 2);
    }

    public void Update()
    {
        base.Update();

        cGameSettings.SPEEDRUN_TIME_S += Time.deltaTime;
        // Carries whole minutes out of the seconds. For example, 59.98 plus 0.05 becomes 0.03
        // seconds with one more minute. Minutes then carry into hours, and hours have no upper
        // limit.
        while (cGameSettings.SPEEDRUN_TIME_S >= 60)
        {
            cGameSettings.SPEEDRUN_TIME_S -= 60;
            cGameSettings.SPEEDRUN_TIME_M++;
            while (cGameSettings.SPEEDRUN_TIME_M >= 60)
            {
                cGameSettings.SPEEDRUN_TIME_M -= 60;
                cGameSettings.SPEEDRUN_TIME_H++;
            }
        }

        sync();
    }
}
