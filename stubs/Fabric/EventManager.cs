// Stand-in for the Fabric audio middleware: posting an event prints it; no sound device is used.
using System;

namespace Fabric
{
    public enum EventAction
    {
        PlaySound,
        StopSound
    }

    public class EventManager
    {
        public static EventManager Instance { get; } = new EventManager();

        public bool PostEvent(string eventName) => PostEvent(eventName, EventAction.PlaySound);

        public bool PostEvent(string eventName, EventAction action)
        {
            Console.WriteLine("sound: " + eventName + " " + action);
            return true;
        }
    }
}
