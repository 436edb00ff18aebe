/// <summary>
/// Static front for one AppStatusImpl instance, which exists only after Create is called. Every
/// accessor forwards to that instance. Before Create, the accessors do nothing and return
/// NOT_RUNNING or false, so callers can poll them at any time.
/// </summary>
public static class AppStatus
{
    //
    // Enums
    //
    public enum WorkingStatus
    {
          NOT_RUNNING
        , NORMAL
        , CONSTRAINED
        , SUSPENDED
    }

    //
    // Variables
    //
    static AppStatusImpl Impl { get; set; }

    //
    // Constructors
    //
    static AppStatus()
    {
        Impl = null;
    }

    //
    // Public Access
    //
    public static void Create()
    {
        // Calling Create again replaces the instance and discards its current status.
        Impl = new AppStatusImpl();
    }

    public static void Update()
    {
        if (Impl != null) { Impl.Update(); }
    }

    public static void ReadyToSuspend()
    {
        if (Impl != null) { Impl.ReadyToSuspend(); }
    }

    public static WorkingStatus GetWorkingStatus()
    {
        if (Impl != null) { return Impl.Status; }
        return WorkingStatus.NOT_RUNNING;
    }

    public static WorkingStatus GetPreWorkingStatus()
    {
        if (Impl != null) { return Impl.PreStatus; }
        return WorkingStatus.NOT_RUNNING;
    }

    public static bool IsStatusChanged()
    {
        if (Impl != null) { return Impl.IsStatusChanged; }
        return false;
    }

}
