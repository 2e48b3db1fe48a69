/*
 * Serializable scale settings pairing a ScaleType, CenterXY by default, with a time defaulting to
 * 0.2.
 */
using System;
using UnityEngine;

namespace Mirelix
{
    [Serializable]
    public class ScaleAnim
    {
        public ScaleType scaleType;
        public float time;
        public ScaleAnim()
        {
            time = 0.2f;
            scaleType = ScaleType.CenterXY;
        }
    }
}
