/*
 * A publish-subscribe hub keyed by integer event types: listeners register a handler per type, and
 * PostNotification calls every handler registered for that type with the given sender and
 * arguments.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Commons.Events
{
    public class EventsManager : MonoBehaviour
    {
        Dictionary<int, List<EventHandler<EventArgs>>> listeners = new Dictionary<int, List<EventHandler<EventArgs>>>();

        public static EventsManager Instance { get; private set; }

        /// <summary>
        /// Instance is set only when this method is called, since the name is not Unity's Awake
        /// message.
        /// </summary>
        public void OnAwake()
        {
            Instance = this;
            Debug.Log(" EventsManager awake");
        }

        public void AddListener(int eventType, EventHandler<EventArgs> handler)
        {
            List<EventHandler<EventArgs>> registered = null;
            if (listeners.TryGetValue(eventType, out registered))
            {
                registered.Add(handler);
            }
            else
            {
                registered = new List<EventHandler<EventArgs>>();
                registered.Add(handler);
                listeners.Add(eventType, registered);
            }
        }

        public void PostNotification(int eventType, object sender, EventArgs args)
        {
            List<EventHandler<EventArgs>> registered = null;
            if (!listeners.TryGetValue(eventType, out registered))
            {
                return;
            }

            // Handlers run in registration order; a handler added twice runs twice, and posting a
            // type with no listeners does nothing.
            registered.ForEach(i => i(sender, args));
        }
    }
}
