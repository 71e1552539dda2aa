/*
 * On-screen debug panel that counts loaded Unity objects by type and can log each one. Awake
 * stores the first instance in mInst, but every instance calls DontDestroyOnLoad, so any panel
 * survives scene loads. Each OnGUI pass draws two buttons and a column of counter labels. Update
 * only refreshes the counts. Dump refreshes the same counts and also writes each object to the
 * log.
 */
using UnityEngine;

public class WsDetectLeaks : MonoBehaviour
{
    /// <summary>
    /// The counters are static, so all instances share them. They start at zero and keep their last
    /// values until a button is pressed again.
    /// </summary>
    static int mAll = 0;
    static int mAssetBundle = 0;
    static int mTextures = 0;
    static int mAudioClips = 0;
    static int mMeshes = 0;
    static int mMaterials = 0;
    static int mGameObjects = 0;
    static int mComponents = 0;

    static WsDetectLeaks mInst = null;

    private void Awake()
    {
        if (mInst == null)
        {
            mInst = this;
        }
        DontDestroyOnLoad(this);
    }

    void OnGUI()
    {
        // These colors apply to every GUI control drawn after them in this pass.
        GUI.contentColor = Color.black;
        GUI.backgroundColor = Color.yellow;

        // The Update button is drawn first but sits at x 140, to the right of Dump at x 60.
        if (GUI.Button(new Rect(140f, 5f, 50f, 30f), "Update"))
        {
            // Resources.FindObjectsOfTypeAll also returns inactive objects and loaded assets, not
            // only scene objects. Every type below derives from Object, so mAll is the widest
            // count.
            mAll = Resources.FindObjectsOfTypeAll(typeof(Object)).Length;
            mAssetBundle = Resources.FindObjectsOfTypeAll(typeof(AssetBundle)).Length;
            mTextures = Resources.FindObjectsOfTypeAll(typeof(Texture)).Length;
            mAudioClips = Resources.FindObjectsOfTypeAll(typeof(AudioClip)).Length;
            mMeshes = Resources.FindObjectsOfTypeAll(typeof(Mesh)).Length;
            mMaterials = Resources.FindObjectsOfTypeAll(typeof(Material)).Length;
            mGameObjects = Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length;
            mComponents = Resources.FindObjectsOfTypeAll(typeof(Component)).Length;
        }

        if (GUI.Button(new Rect(60f, 5f, 50f, 30f), "Dump"))
        {
            // Dump runs the same queries as Update but keeps each result array so its entries can
            // be logged. Each log line starts with ** and a type label.
            mAll = Resources.FindObjectsOfTypeAll(typeof(Object)).Length;

            AssetBundle[] bundles = Resources.FindObjectsOfTypeAll(typeof(AssetBundle)) as AssetBundle[];
            mAssetBundle = bundles.Length;
            foreach (AssetBundle ab in bundles)
            {
                Debug.Log("**AssetBundle : " + ab.name);
            }

            Texture[] txts = Resources.FindObjectsOfTypeAll(typeof(Texture)) as Texture[];
            mTextures = txts.Length;
            foreach (Texture t in txts)
            {
                // Textures also log their width and height in pixels.
                Debug.Log("**Textures : " + t.name + " W: " + t.width + " H: " + t.height);
            }

            AudioClip[] clips = Resources.FindObjectsOfTypeAll(typeof(AudioClip)) as AudioClip[];
            mAudioClips = clips.Length;
            foreach (AudioClip ac in clips)
            {
                Debug.Log("**AudioClip : " + ac.name);
            }

            Mesh[] meshes = Resources.FindObjectsOfTypeAll(typeof(Mesh)) as Mesh[];
            mMeshes = meshes.Length;
            foreach (Mesh m in meshes)
            {
                Debug.Log("**Mesh : " + m.name);
            }

            Material[] mats = Resources.FindObjectsOfTypeAll(typeof(Material)) as Material[];
            mMaterials = mats.Length;
            foreach (Material mtl in mats)
            {
                Debug.Log("**Material : " + mtl.name);
            }

            GameObject[] gos = Resources.FindObjectsOfTypeAll(typeof(GameObject)) as GameObject[];
            mGameObjects = gos.Length;
            foreach (GameObject go in gos)
            {
                Debug.Log("**GameObject : " + go.name);
            }

            Component[] coms = Resources.FindObjectsOfTypeAll(typeof(Component)) as Component[];
            mComponents = coms.Length;
            foreach (Component com in coms)
            {
                // Components are logged through their string form rather than their name.
                Debug.Log("**Component : " + com);
            }
        }

        // Blank label used as a spacer above the counter column.
        GUI.Label(new Rect(10f, 50f, 150f, 30f), "  ");
        // The labels are spaced 20 pixels apart from y 70 to y 210, in the same order as the
        // counter fields.
        GUI.Label(new Rect(10f, 70f, 150f, 30f), "All " + mAll);
        GUI.Label(new Rect(10f, 90f, 150f, 30f), "Bdl " + mAssetBundle);
        GUI.Label(new Rect(10f, 110f, 150f, 30f), "Tx " + mTextures);
        GUI.Label(new Rect(10f, 130f, 150f, 30f), "Cp " + mAudioClips);
        GUI.Label(new Rect(10f, 150f, 150f, 30f), "Ms " + mMeshes);
        GUI.Label(new Rect(10f, 170f, 150f, 30f), "Mtl " + mMaterials);
        GUI.Label(new Rect(10f, 190f, 150f, 30f), "Obj " + mGameObjects);
        GUI.Label(new Rect(10f, 210f, 150f, 30f), "Co " + mComponents);
    }
}
