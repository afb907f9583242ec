// Stand-in for the minimap package: the map's target and full-screen state, and the icons of the
// items shown on it. Nothing is drawn.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public static bl_MiniMap instance;
    public static bool isFullScreen;
    public GameObject m_Target;

    void Awake()
    {
        instance = this;
    }
}

public class bl_MiniMapItem : MonoBehaviour
{
    public bool isShown = true;

    public void ShowItem()
    {
        isShown = true;
    }

    public void HideItem()
    {
        isShown = false;
    }

    /// <summary>Removes the icon, and with destroyTransform its object too.</summary>
    public void DestroyItem(bool destroyTransform)
    {
        isShown = false;
        if (destroyTransform) Destroy(gameObject);
    }
}
