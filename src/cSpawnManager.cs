/*
 * Makes a new GameObject named GOG with a cGOG component added.
 */
using UnityEngine;

public static class cSpawnManager
{
    public static GameObject GOG_SpawnGameObject()
    {
        GameObject g = new GameObject("GOG");
        g.AddComponent<cGOG>();
        return g;
    }
}
