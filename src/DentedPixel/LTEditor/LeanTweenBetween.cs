/*
 * Serializable enum with two tween evaluation modes: FromTo and To.
 */
using System;

/**
     * LeanTween Evaluation/Interpolation TYPE
     */
namespace DentedPixel.LTEditor {
    [Serializable]
    public enum LeanTweenBetween {
        FromTo,
        To
    }
}
