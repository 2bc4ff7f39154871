// Stand-in for the analytics SDK (a service, not rebuilt): logs the events it is told.
using UnityEngine;

namespace FenriVo
{
    public static class EventManager
    {
        public static void ButtonClick(string name) { Debug.Log("Analytics: button click " + name); }

        public static void InappShopButtonClick() { Debug.Log("Analytics: in-app shop button click"); }
    }
}
