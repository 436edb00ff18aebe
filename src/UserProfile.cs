using UnityEngine;

/// <summary>
/// ユーザープロファイル
/// </summary>
public class UserProfile
{
    public int m_index;
    public uint m_id;
    public string m_netId = "";
    public string m_name;
    public uint m_pad;
    public bool m_isCurrent;
    public bool m_isPlaying;

    public void Set(int index, uint id, string netId, string name, uint pad, bool isCurrent)
    {
        m_index = index;
        m_id = id;
        m_netId = netId;
        m_name = name;
        m_pad = pad;
        m_isCurrent = isCurrent;
    }

    public void ResetCurrent()
    {
        m_isCurrent = false;
    }
}
