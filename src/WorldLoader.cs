/*
 * Loads one additively loaded scene at a time, chosen from worlds by which sockets are powered.
 * SwitchWorld starts a load only when the socket index differs from the loaded one. The load
 * coroutine sets the loading flag, closes an open door and waits, removes the previous root, then
 * loads the scene and finds its tagged root. It then parents that root under origin and reopens
 * the door.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class WorldLoader : MonoBehaviour
{
    public Socket[] sockets;
    public string[] worlds;
    public string rootTag = "Root";

    public Transform origin;

    public Text text;

    public Door door;

    public float doorCloseDelay;

    public bool loaded { get { return loadedWorldRoot != null; } }

    Transform loadedWorldRoot;
    int loadedWorldIndex = -1;
    bool loading;

    public int GetConnectedWorldIndex()
    {
        // Each powered socket sets its bit, so sockets 0 and 2 give 1 | 4 = 5, and worlds needs
        // 2^sockets.Length entries.
        int index = 0;
        for (int i = 0; i < sockets.Length; i++)
        {
            if (sockets[i].powered)
            {
                index |= 1 << i;
            }
        }
        return index;
    }

    public string GetConnectedWorld()
    {
        return worlds[GetConnectedWorldIndex()];
    }

    public void SwitchWorld()
    {
        int index = GetConnectedWorldIndex();
        // A rising load is skipped when the index already loaded matches, or while a load runs, so
        // re-powering the same sockets does nothing.
        if (loadedWorldIndex != index)
        {
            LoadWorld(index);
        }
    }

    public void UnloadWorld()
    {
        if (loaded)
        {
            Destroy(loadedWorldRoot.gameObject);
            loadedWorldRoot = null;
            loadedWorldIndex = -1;
        }
    }

    public void LoadWorld(int worldIndex)
    {
        if (!loading)
        {
            StartCoroutine(LoadWorldInternal(worldIndex));
        }
    }


    IEnumerator LoadWorldInternal(int worldIndex)
    {
        loading = true;
        if (door != null && door.IsOpen())
        {
            door.Close();
            yield return new WaitForSeconds(doorCloseDelay);
        }

        UnloadWorld();

        var world = worlds[worldIndex];
        // An empty entry records its index with no root, so loaded stays false but SwitchWorld
        // won't reload it.
        if (string.IsNullOrEmpty(world))
        {
            loadedWorldRoot = null;
            loadedWorldIndex = worldIndex;
        }
        else
        {
            Application.LoadLevelAdditive(world);
            // The one-frame wait lets the new scene's objects appear and the deferred Destroy of
            // the old root finish before the tag search.
            yield return null;
            var obj = GameObject.FindGameObjectWithTag(rootTag);
            if (obj != null)
            {
                obj.name = world + "Root";
                loadedWorldRoot = obj.transform;
                loadedWorldIndex = worldIndex;

                // Passing false keeps the root's local transform, so the world is placed relative
                // to origin.
                loadedWorldRoot.SetParent(origin, false);

                if (door != null)
                {
                    door.Open();
                }
            }
            else
            {
                // loadedWorldIndex stays -1 here, so a later SwitchWorld tries again.
                Debug.LogError("World does not have root object", this);
            }
        }
        loading = false;
    }

    void Update()
    {
        if (text != null)
        {
            text.text = GetConnectedWorldIndex().ToString();
        }
    }
}
