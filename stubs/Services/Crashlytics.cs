// Stand-in for the crash-report service (Fabric.Crashlytics): each report is printed.
using UnityEngine;

namespace Fabric.Crashlytics
{
    public static class Crashlytics
    {
        public static void Crash() { Host.Print("Crashlytics: crash reported"); }
        public static void ThrowNonFatal() { Host.Print("Crashlytics: non-fatal reported"); }
    }
}
