/*
 * A property attribute that holds one read-only method string, supplied through its only
 * constructor.
 */
using UnityEngine;

namespace UnityEngine.PostProcessing
{
    public sealed class TrackballAttribute : PropertyAttribute
    {
        public readonly string method;
        
        public TrackballAttribute(string method)
        {
            this.method = method;
        }
    }
}
