// Stand-in for the Flurry analytics SDK: nothing is sent; each call is recorded in order, for the start
// and the tests to read, and logged as one line.
using System.Collections.Generic;
using UnityEngine;

public class FlurryAgent
{
    public class Call
    {
        public string Method;
        public string EventName;
        public Dictionary<string, string> Parameters;
        public bool Timed;
    }

    static FlurryAgent instance;

    public static FlurryAgent Instance
    {
        get { return instance ?? (instance = new FlurryAgent()); }
    }

    public readonly List<Call> Calls = new List<Call>();

    public void logEvent(string eventName) { Record("logEvent", eventName, null, false); }
    public void logEvent(string eventName, bool timed) { Record("logEvent", eventName, null, timed); }
    public void logEvent(string eventName, Dictionary<string, string> parameters) { Record("logEvent", eventName, parameters, false); }
    public void endTimedEvent(string eventName) { Record("endTimedEvent", eventName, null, false); }
    public void onEndSession() { Record("onEndSession", null, null, false); }

    void Record(string method, string eventName, Dictionary<string, string> parameters, bool timed)
    {
        Calls.Add(new Call { Method = method, EventName = eventName, Parameters = parameters, Timed = timed });
        string line = "analytics: " + method + (eventName == null ? "" : " " + eventName) + (timed ? " (timed)" : "");
        if (parameters != null)
        {
            var pairs = new List<string>();
            foreach (var pair in parameters) pairs.Add(pair.Key + "=" + pair.Value);
            line += " {" + string.Join(", ", pairs) + "}";
        }
        Engine.Output(line);
    }
}
