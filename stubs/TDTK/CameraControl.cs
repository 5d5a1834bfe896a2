// Stands in for the TDTK toolkit's CameraControl: holds the point the start zoom aims at.
using UnityEngine;

namespace TDTK
{
    public static class CameraControl
    {
        public static bool isZoomed;
        public static Vector3 zoomTarget;

        public static void ZoomWhenStart(Vector3 pos)
        {
            isZoomed = true;
            zoomTarget = pos;
        }
    }
}
