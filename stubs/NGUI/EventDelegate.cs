// Stand-in for the NGUI UI library: a callback kept in a list such as a button's onClick.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    protected Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public void Execute()
    {
        if (mCallback != null)
            mCallback();
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
            return;
        // A copy, so a callback may change the list.
        foreach (EventDelegate del in list.ToArray())
        {
            if (del != null)
                del.Execute();
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback call)
    {
        EventDelegate del = new EventDelegate(call);
        list.Add(del);
        return del;
    }
}
