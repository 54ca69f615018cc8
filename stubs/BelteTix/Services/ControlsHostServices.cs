// Stand-ins for host services that 001's controls call: the host's unit converter (the default
// imperial length unit) and its platform helpers (the exception-handling state a call runs in and
// whether the CAD platform is there to supply document data).

/// <summary>How the host's exception handling treats the code that follows.</summary>
public enum HandledExceptionTypeEnum
{
    WholePlatformDLLFunction,
}

public static class UnitConverter
{
    /// <summary>
    /// The host's default imperial length unit in mm: the foot (12 inches of 25.4 mm). The edit box
    /// uses it as the feet factor and, divided by 1000, as the coordinate factor.
    /// </summary>
    public static double GetInchesDefaultValue()
    {
        return 12.0 * 25.4;
    }
}

public static class PlatformServices
{
    /// <summary>The host records the state for its exception handler; there is no handler here.</summary>
    public static void SetExceptionHandledState(HandledExceptionTypeEnum state)
    {
    }

    /// <summary>
    /// The platform is there once the dialog framework has been started by the host (or for the
    /// application test).
    /// </summary>
    public static bool IsDormerioAvailable
    {
        get { return Module1.DialogFramework_DormerioGUIThreadId != 0 || Module1.DialogFramework_IsInitializedForApplTest; }
    }
}
