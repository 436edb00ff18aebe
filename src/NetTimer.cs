using UnityEngine;

/// <summary>
/// Adds no behaviour to NetTimerBase. Only the parameterless constructor is defined.
/// </summary>
public class NetTimer : NetTimerBase
{
	// Use this for initialization
	public NetTimer() {}
}
