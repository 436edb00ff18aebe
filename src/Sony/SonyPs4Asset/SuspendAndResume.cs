/*
 * Classifies changes of the app's working status as suspend or resume, and checks on resume
 * whether the signed-in user changed meanwhile.
 */
using UnityEngine;

public class SuspendAndResume {
	public enum eState{
		NONE,
		SUSPEND,
		RESUME,
	}
	public static ulong preCurrentId;



	/// <summary>
	/// A suspend is NORMAL to CONSTRAINED or SUSPENDED, or any move between CONSTRAINED and
	/// SUSPENDED, and it records the current user id. A resume is CONSTRAINED or SUSPENDED back to
	/// NORMAL. The result reports any change, even one that leaves status at NONE.
	/// </summary>
	public static bool IsSusupendOrResume(ref eState status){
		status = eState.NONE;
		bool returnValue = AppStatus.IsStatusChanged ();
		if (returnValue) {
			AppStatus.WorkingStatus current = AppStatus.GetWorkingStatus();
			AppStatus.WorkingStatus pre = AppStatus.GetPreWorkingStatus();
			if (pre == AppStatus.WorkingStatus.NORMAL && (current == AppStatus.WorkingStatus.CONSTRAINED || current == AppStatus.WorkingStatus.SUSPENDED ) ||
				( pre == AppStatus.WorkingStatus.CONSTRAINED && current == AppStatus.WorkingStatus.SUSPENDED ) ||
				( pre == AppStatus.WorkingStatus.SUSPENDED && current == AppStatus.WorkingStatus.CONSTRAINED ) ) {
				status = eState.SUSPEND;
				preCurrentId = ProfileManager.GetCurrentId ();
			} else if (pre == AppStatus.WorkingStatus.CONSTRAINED || pre == AppStatus.WorkingStatus.SUSPENDED) {
				if (current == AppStatus.WorkingStatus.NORMAL) {
					status = eState.RESUME;
				}
			}
		}
		return returnValue;
	}
	/// <summary>
	/// Compares with the id saved at suspend and returns true when the user is the same.
	/// </summary>
	public static bool ProcessResume(){
		ProfileManager.ProcessChangeUserOrController ();
		bool	isUserChanged = false;
		ulong currentid = ProfileManager.GetCurrentId ();
		Debug.Log ("in ProcessResume:previd=" + preCurrentId + " currentid=" + currentid);
		if (currentid != preCurrentId) {
			isUserChanged = true;
		}
		return !isUserChanged;
	}
}
