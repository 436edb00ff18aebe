/*
 * Tracks whether the application window has focus; the value starts true and is updated on each
 * Unity focus change.
 */
using UnityEngine;

public class WindowFocus : MonoBehaviour
{
    // フォーカス状態 true：アクティブ、false：非アクティブ
    public bool isEnable
    {
        get;
        private set;
    }
    void Start()
    {
        isEnable = true;
    }
    void OnApplicationFocus(bool focusStatus)
    {
        isEnable = focusStatus;
    }
}
