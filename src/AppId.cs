using UnityEngine;

/// <summary>
/// Plain array of app IDs with no keys, so entries are read by position.
/// </summary>
public class AppId
{
    public static uint[] Ids = {
        0,// 戦's
        0,// HARD
        0,// 鷹
        0,// TEST
    };
}
