/*
 * Tracks a paged window's current page and page count, drives its previous/next buttons and its
 * "page/max" text, and keeps a static list of every initialized instance so key sprites can be
 * refreshed together. initFromWindowFullyInit has to run first: it finds the buttons and text
 * under the window and adds the instance to that list. setMaxPages clamps the current page,
 * page_Change moves it with or without wrapping, and button_HandleClick turns a click on either
 * page button into a wrapping step and then requests a fade. None of these methods calls setText,
 * so callers refresh the text themselves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Previous and next page buttons, the "page/max" text and the L1/R1 key sprites of a paged window.
/// </summary>
public class cGUIPageSystem
{
    /// <summary>
    /// Walked by syncAllKeySprites. Entries join in initFromWindowFullyInit and leave only once
    /// their window reads as null.
    /// </summary>
    static List<cGUIPageSystem> mAllPageSystems = new List<cGUIPageSystem>();

    public cWindow mWindow;
    public cGUIModule_CanvasGroupFader mCanvasFader;
    public cGUIButton mButton_PagePrev;
    public cGUIButton mButton_PageNext;
    public TextMeshProUGUI mText_Page;
    public Image mKeySprite_L;
    public Image mKeySprite_R;

    /// <summary>
    /// Zero-based; setText shows it as mCurrentPage + 1.
    /// </summary>
    int mCurrentPage;
    /// <summary>
    /// Starts at 1, so a page system that never gets setMaxPages shows "1/1".
    /// </summary>
    int mMaxPages = 1;

    public void initFromWindowFullyInit(cWindow windowIn, cGUIModule_CanvasGroupFader faderIn, Transform prevIn, Transform nextIn)
    {
        mWindow = windowIn;
        mCanvasFader = faderIn;
        // Transforms passed in take priority; otherwise children named "pagePrev" and "pageNext"
        // under the window are used.
        if (prevIn == null) prevIn = windowIn.transform.Find("pagePrev");
        if (nextIn == null) nextIn = windowIn.transform.Find("pageNext");
        mButton_PagePrev = windowIn.button_CreateFromUIImageTransform(prevIn);
        mButton_PageNext = windowIn.button_CreateFromUIImageTransform(nextIn);
        Transform t = windowIn.transform.Find("pageText");
        // Without a "pageText" child, mText_Page stays unset and setText does nothing.
        if (t) mText_Page = t.GetComponent<TextMeshProUGUI>();

        // The Contains check keeps a repeated init from adding the same instance twice.
        if (!mAllPageSystems.Contains(this)) mAllPageSystems.Add(this);
    }

    public void setKeySprites(Image lIn, Image rIn)
    {
        mKeySprite_L = lIn;
        mKeySprite_R = rIn;
        // The sprites are applied here at once, so they match the platform without waiting for
        // syncAllKeySprites.
        keySprites_Apply();
    }

    void keySprites_Apply()
    {
        // Null images are skipped, so either sprite may be left unset.
        if (mKeySprite_L) mKeySprite_L.sprite = cPlatform.mSprite_Button_L1;
        if (mKeySprite_R) mKeySprite_R.sprite = cPlatform.mSprite_Button_R1;
    }

    public static void syncAllKeySprites()
    {
        // Walks backwards so that RemoveAt does not skip the entry after a removed one. Unity's ==
        // makes a destroyed window compare equal to null.
        for (int i = mAllPageSystems.Count - 1; i >= 0; i--)
        {
            // Page systems of windows destroyed with their scene are dropped.
            if (mAllPageSystems[i].mWindow == null) { mAllPageSystems.RemoveAt(i); continue; }
            mAllPageSystems[i].keySprites_Apply();
        }
    }

    public void setMaxPages(int maxPagesIn)
    {
        mMaxPages = maxPagesIn;
        // Pulls the page back to the last valid one. For example, page 4 with a new maximum of 3
        // becomes page 2. A maximum of 0 or less gives page 0.
        if (mCurrentPage > mMaxPages - 1) mCurrentPage = System.Math.Max(0, mMaxPages - 1);
    }

    public void setText()
    {
        if (mText_Page) mText_Page.text = (mCurrentPage + 1) + "/" + mMaxPages;
    }

    public int getCurrentPage()
    {
        return mCurrentPage;
    }

    public void page_Change(int deltaIn, bool wrapIn)
    {
        int page = mCurrentPage + deltaIn;
        // Floored at 0, so a count of 0 or less clamps to page 0.
        int last = System.Math.Max(0, mMaxPages - 1);
        if (wrapIn && mMaxPages > 0)
        {
            // The double modulo keeps the result non-negative, because C# % keeps the sign of the
            // dividend. With 3 pages, page -1 gives ((-1 % 3) + 3) % 3 = 2, and page 3 gives 0.
            page = ((page % mMaxPages) + mMaxPages) % mMaxPages;
        }
        else if (page < 0) page = 0;
        else if (page > last) page = last;
        mCurrentPage = page;
    }

    public bool button_HandleClick(cGUIButton bIn)
    {
        if (bIn == null) return false;
        // Both buttons wrap, so "next" on the last page goes back to the first.
        if (bIn == mButton_PagePrev) page_Change(-1, true);
        else if (bIn == mButton_PageNext) page_Change(1, true);
        else return false;

        // Only a click that turned a page requests the fade; any other button returns false so the
        // caller can handle it.
        if (mCanvasFader != null) mCanvasFader.requestFade();
        return true;
    }
}
