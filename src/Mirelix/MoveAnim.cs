/*
 * Serializable move settings: a target Position starting at AsIs, a custom Vector3, a mask flag
 * and a 0.2 time.
 */
using System;
using UnityEngine;

namespace Mirelix
{
    [Serializable]
    public class MoveAnim
    {
        public Position toPosition;
        /// <summary>
        /// Animation time
        /// </summary>
        public float time;
        public Vector3 customPosition;
        public bool useMask;
        public MoveAnim()
        {
            time = 0.2f;
            toPosition = Position.AsIs;
        }
    }
}
