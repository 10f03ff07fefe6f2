/*
 * Lists the store platforms an in-app purchase can target.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SIS
{
    public enum IAPPlatform
    {
        GooglePlay,
        Amazon,
        iOSAppStore,
        WindowsPhone8
    }
}
