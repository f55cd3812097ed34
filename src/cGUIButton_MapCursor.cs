using UnityEngine;

/// <summary>
/// A point of interest on the map.
/// </summary>
public class cPOIData
{
    public string mName;
}

/// <summary>
/// A fishing area on the map.
/// </summary>
public class cFishingArea
{
    public string mName;
}

/// <summary>
/// A map button that points to a point of interest or a fishing area.
/// </summary>
public class cGUIButton_MapCursor : cGUIButton
{
    public cPOIData mLinkedPOIData;
    public cFishingArea mLinkedFishingArea;

    public cGUIButton_MapCursor(cWindow parentWindowIn, Transform tIn) : base(parentWindowIn, tIn) { }
}
