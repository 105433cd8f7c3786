using UnityEngine;

namespace FennoLia
{
    /// <summary>
    /// Reports named events as log lines; no analytics service is connected.
    /// </summary>
    public static class EventManager
    {
        public static void ButtonClick(string name)
        {
            Debug.Log("Event: " + name);
        }
    }
}
