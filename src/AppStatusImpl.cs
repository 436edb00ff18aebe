using UnityEngine;

public class AppStatusImpl
{
    public AppStatusImpl()
    {
        Status = AppStatus.WorkingStatus.NORMAL;
        PreStatus = AppStatus.WorkingStatus.NORMAL;
        IsStatusChanged = false;
    }

    public void Update()
    {
        IsStatusChanged = false;
        switch (Status)
        {
            case AppStatus.WorkingStatus.NOT_RUNNING:
                Status = AppStatus.WorkingStatus.NORMAL;
                break;
#if OBSERVE_PLAYSTATION_APP_STATUS
            case AppStatus.WorkingStatus.NORMAL:
                if (UnityEngine.PS4.AppInfo.CurrentAppStatus == PS4AppStatus.CONSTRAINED)
                {
                    Status = AppStatus.WorkingStatus.CONSTRAINED;
                }
                break;
            case AppStatus.WorkingStatus.CONSTRAINED:
                if (UnityEngine.PS4.AppInfo.CurrentAppStatus != PS4AppStatus.CONSTRAINED)
                {
                    Status = AppStatus.WorkingStatus.NORMAL;
                }
                break;
            case AppStatus.WorkingStatus.SUSPENDED:
                break;
#endif // OBSERVE_PLAYSTATION_APP_STATUS
        }
    }

    public void ReadyToSuspend()
    {
    }

    public AppStatus.WorkingStatus Status { get; private set; }
    public AppStatus.WorkingStatus PreStatus { get; private set; }
    public bool IsStatusChanged { get; private set; }
}
