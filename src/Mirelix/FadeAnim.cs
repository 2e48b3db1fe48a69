/*
 * Serializable fade setting holding a time that defaults to 0.2.
 */
using System;
using UnityEngine;

namespace Mirelix
{
    [Serializable]
    public class FadeAnim
    {
        public float time;
        public FadeAnim()
        {
            time = 0.2f;
        }
    }
}
