/// <summary>
/// Holds one DataCenter that all callers share, created on first access and never replaced.
/// </summary>
public class DataManager
{
    static private DataCenter s_dataCenter = null;

    static public DataCenter DataCenter
    {
        get
        {
            if (s_dataCenter == null)
            {
                s_dataCenter = new DataCenter();
            }

            return s_dataCenter;
        }
    }
}
