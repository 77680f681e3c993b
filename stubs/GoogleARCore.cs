// Stand-in for ARCore for Unity (device AR): the host sets the session's status, the device pose
// and the planes found; a raycast is a real ray from the device camera through the screen point.
namespace GoogleARCore
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public enum SessionStatus
    {
        Tracking = 100,
        LostTracking = 101,
        NotTracking = 102,
        FatalError = 200,
        ErrorPermissionNotGranted = 202
    }

    public static class SessionStatusExtensions
    {
        public static bool IsError(this SessionStatus status)
        {
            return status >= SessionStatus.FatalError;
        }
    }

    public enum TrackingState
    {
        Tracking
    }

    public enum TrackableQueryFilter
    {
        All,
        New
    }

    [Flags]
    public enum TrackableHitFlags
    {
        PlaneWithinPolygon = 1,
        FeaturePointWithSurfaceNormal = 2
    }

    public static class Session
    {
        public static SessionStatus Status { get; set; }

        /// <summary>
        /// The planes the device has found, set by the host.
        /// </summary>
        public static readonly List<DetectedPlane> Planes = new List<DetectedPlane>();

        /// <summary>
        /// All gives every plane; New gives each plane once.
        /// </summary>
        public static void GetTrackables<T>(List<T> trackables, TrackableQueryFilter filter = TrackableQueryFilter.All)
            where T : Trackable
        {
            trackables.Clear();
            foreach (var plane in Planes)
            {
                if (filter == TrackableQueryFilter.All || !plane.m_Reported)
                {
                    plane.m_Reported |= filter == TrackableQueryFilter.New;
                    trackables.Add(plane as T);
                }
            }
        }
    }

    public abstract class Trackable
    {
        /// <summary>
        /// The host's planes are always tracked.
        /// </summary>
        public TrackingState TrackingState
        {
            get { return TrackingState.Tracking; }
        }

        public Anchor CreateAnchor(Pose pose)
        {
            var anchor = new GameObject("Anchor");
            anchor.transform.position = pose.position;
            anchor.transform.rotation = pose.rotation;
            return anchor.AddComponent<Anchor>();
        }
    }

    public class DetectedPlane : Trackable
    {
        internal bool m_Reported;

        public DetectedPlane(Pose centerPose, float extentX, float extentZ)
        {
            CenterPose = centerPose;
            ExtentX = extentX;
            ExtentZ = extentZ;
        }

        public Pose CenterPose { get; }

        public float ExtentX { get; }

        public float ExtentZ { get; }
    }

    public class Anchor : MonoBehaviour
    {
    }

    public struct TrackableHit
    {
        public TrackableHit(Pose pose, Trackable trackable)
        {
            Pose = pose;
            Trackable = trackable;
        }

        public Pose Pose { get; }

        public Trackable Trackable { get; }
    }

    public static class Frame
    {
        /// <summary>
        /// The vertical field of view of the device camera, in degrees.
        /// </summary>
        const float k_FieldOfView = 90;

        /// <summary>
        /// The device camera's pose, set by the host.
        /// </summary>
        public static Pose Pose { get; set; } = new Pose(Vector3.zero, Quaternion.identity);

        /// <summary>
        /// Casts a ray from the device camera through a screen point (pixels from the bottom left)
        /// and gives the nearest hit inside a plane's extents, posed as the plane.
        /// </summary>
        public static bool Raycast(float x, float y, TrackableHitFlags filter, out TrackableHit hitResult)
        {
            hitResult = default(TrackableHit);
            var tan = (float)Math.Tan(k_FieldOfView * Math.PI / 360);
            var direction = Pose.rotation * new Vector3((2 * x / Screen.width - 1) * tan * Screen.width / Screen.height,
                (2 * y / Screen.height - 1) * tan, 1);
            var nearest = float.MaxValue;
            foreach (var plane in Session.Planes)
            {
                var normal = plane.CenterPose.rotation * Vector3.up;
                var distance = Vector3.Dot(plane.CenterPose.position - Pose.position, normal) / Vector3.Dot(direction, normal);
                var point = Pose.position + direction * distance;
                var local = Quaternion.Inverse(plane.CenterPose.rotation) * (point - plane.CenterPose.position);
                if (distance > 0 && distance < nearest && Math.Abs(local.x) <= plane.ExtentX / 2 &&
                    Math.Abs(local.z) <= plane.ExtentZ / 2)
                {
                    nearest = distance;
                    hitResult = new TrackableHit(new Pose(point, plane.CenterPose.rotation), plane);
                }
            }
            return nearest < float.MaxValue;
        }
    }
}

namespace GoogleARCore.Examples.Common
{
    using UnityEngine;

    /// <summary>
    /// Stand-in for ARCore's example plane renderer: keeps its plane and sits at its centre.
    /// </summary>
    public class DetectedPlaneVisualizer : MonoBehaviour
    {
        DetectedPlane m_DetectedPlane;

        public void Initialize(DetectedPlane plane)
        {
            m_DetectedPlane = plane;
            transform.position = plane.CenterPose.position;
            transform.rotation = plane.CenterPose.rotation;
        }
    }
}
