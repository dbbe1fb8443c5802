/*
 * A property attribute with no data; marking a field with it is all it does.
 */
using UnityEngine;

namespace UnityEngine.PostProcessing
{
    public sealed class TrackballGroupAttribute : PropertyAttribute
    {
        public TrackballGroupAttribute()
        {
        }
    }
}
