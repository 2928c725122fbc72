/// <summary>
/// Holds the JOBSTATE enum, whose only value is STOP, equal to zero.
/// </summary>
public class System_Job
{
    public enum JOBSTATE
    {
        STOP = 0
    }
}
