// Stands in for the TDTK toolkit's PathTD and SubPath: a creep path of waypoints and sections.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TDTK
{
    public class PathTD : MonoBehaviour
    {
        public List<Transform> waypointTList = new List<Transform>();
        public List<SubPath> subPathList = new List<SubPath>();
        public bool loop;
        public int loopPoint;

        public int GetPathWPCount() { return waypointTList.Count; }
        public int GetLoopPoint() { return loopPoint; }
        public Vector3 GetSpawnPoint() { return waypointTList[0].position; }

        /// <summary>The points of section id: a platform's sub-path when one is set, else the waypoint itself.</summary>
        public List<Vector3> GetWPSectionPath(int id)
        {
            SubPath sub = subPathList.Find(s => s.wpIDPlatform == id);
            if (sub != null) return new List<Vector3>(sub.waypoints);
            return new List<Vector3> { waypointTList[id].position };
        }

        /// <summary>Length along the path from section startID to the end.</summary>
        public float GetPathDistance(int startID)
        {
            List<Vector3> points = new List<Vector3>();
            for (int i = startID; i < GetPathWPCount(); i++) points.AddRange(GetWPSectionPath(i));
            float dist = 0;
            for (int i = 1; i < points.Count; i++) dist += Vector3.Distance(points[i - 1], points[i]);
            return dist;
        }
    }

    public class SubPath
    {
        public static event Action<SubPath> onPathChangedE;
        public PathTD parentPath;
        public int wpIDPlatform;
        public List<Vector3> waypoints = new List<Vector3>();

        /// <summary>Host side: gives the section new points and tells the listeners.</summary>
        public void SetWaypoints(List<Vector3> points)
        {
            waypoints = points;
            onPathChangedE?.Invoke(this);
        }
    }
}
