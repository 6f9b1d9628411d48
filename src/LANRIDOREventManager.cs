/*
 * A string-keyed publish/subscribe hub. LANRIDOREvent holds the event-name constants, and the
 * lazily created LANRIDOREventManager singleton maps each name to one UnityEvent. Static methods
 * add and remove listeners, and TriggerEvent invokes every listener registered under a name. Names
 * with no entry are silently ignored.
 */
using System.Collections.Generic ;
using UnityEngine;
using UnityEngine.Events;
 
public class LANRIDOREvent
{
    public static string NO_MONEY = "no_money";
    public static string CLOUD_LOAD_START = "cloud_load_start";
    public static string CLOUD_LOADED = "cloud_loaded";
    public static string BUY = "buy";

    public static string UPDATE_GUI = "update_gui";
}

public class LANRIDOREventManager
{
    private readonly Dictionary<string,UnityEvent> eventDictionary;
 
    public static LANRIDOREventManager instance;
 
    private LANRIDOREventManager() 
    {
        eventDictionary = new Dictionary<string, UnityEvent>();
    }
 
    public static LANRIDOREventManager Instance
    {
        get
        {
            // The instance is created on first access through any static method.
            return instance??(instance = new LANRIDOREventManager());
        }
    }
 
    public static void AddEventListener(string eventName,UnityAction listener)
    {
        UnityEvent tmpEvent = null;
 
        // The first listener for a name creates its UnityEvent, and later listeners join that same
        // event.
        if(Instance.eventDictionary.TryGetValue(eventName, out tmpEvent))
        {
            tmpEvent.AddListener(listener);
        }
        else 
        {
            tmpEvent = new UnityEvent();
            tmpEvent.AddListener(listener);
            Instance.eventDictionary.Add(eventName, tmpEvent);
        }

    }
 
    public static void RemoveEventListener(string eventName,UnityAction listener)
    {
        UnityEvent tmpEvent = null;
 
        // Removing a listener from a name with no entry does nothing, and an emptied UnityEvent
        // stays in the dictionary.
        if(Instance.eventDictionary.TryGetValue(eventName, out tmpEvent))
        {
            tmpEvent.RemoveListener(listener);
        }
    }
 
    public static void TriggerEvent(string eventName)
    {
        UnityEvent tmpEvent = null;
 
        if(Instance.eventDictionary.TryGetValue(eventName, out tmpEvent))
        { 
            tmpEvent.Invoke();
        }
    }
}
