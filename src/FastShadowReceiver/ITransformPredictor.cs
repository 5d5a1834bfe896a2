/*
 * Defines a predictor giving bounds of expected next-frame position and rotation changes.
 */
using UnityEngine;

namespace FastShadowReceiver
{
    public interface ITransformPredictor
    {
        Bounds PredictNextFramePositionChanges();

        Bounds PredictNextFrameEulerAngleChanges();
    }
}
