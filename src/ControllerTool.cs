/*
 * A scene singleton where the last component to wake wins; it exposes a debug flag and a click
 * gate that starts true.
 */
using UnityEngine;

public class ControllerTool : MonoBehaviour
{
    private static ControllerTool mInstance;
    public static ControllerTool Instance
    {
        get
        {
            return mInstance;
        }
    }

    public bool isAndroidDebug;
    [HideInInspector]
    public bool CanClick = true;

    void Awake()
    {
        mInstance = this;
    }
}
