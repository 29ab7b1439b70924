/*
 * Defines what a projector exposes to callers: a UV projection matrix, whether it is orthographic,
 * near and far clip distances, clip planes and a transform-update event.
 */
using System;
using UnityEngine;

namespace FastShadowReceiver
{
    public interface IProjector
    {
        Matrix4x4 uvProjectionMatrix { get; }
        bool isOrthographic { get; }
        float nearClipPlane { get; }
        float farClipPlane { get; }
        /// <summary>
        /// Writes into the caller's ClipPlanes by reference rather than returning one.
        /// </summary>
        void GetClipPlanes(ref ClipPlanes clipPlanes, Transform clipPlaneTransform);
        void GetClipPlanes(ref ClipPlanes clipPlanes, Transform clipPlaneTransform, ITransformPredictor predictor);
        event Action updateTransform;
        void InvokeUpdateTransform();
    }
}
