/*
 * Forwards each Unity 2D trigger message to the matching public delegate, so other code can react
 * to this object's triggers without writing its own MonoBehaviour.
 */
using System;
using UnityEngine;

namespace SyroLio.UI.Behaviours
{
    /// <summary>
    /// Unity sends 2D trigger messages only when a Collider2D is present and one side of the pair
    /// has a Rigidbody2D, so both components are required.
    /// </summary>
    [RequireComponent(typeof(Collider2D), typeof(Rigidbody2D))]
    public class Trigger2DProxy : MonoBehaviour
    {
        public Action<Collider2D> OnCollider2DTriggerEnter;
        public Action<Collider2D> OnCollider2DTriggerStay;
        public Action<Collider2D> OnCollider2DTriggerExit;

        private void OnTriggerEnter2D(Collider2D coll)
        {
            ActionUtils.SafeInvoke(OnCollider2DTriggerEnter, coll);
        }

        private void OnTriggerStay2D(Collider2D coll)
        {
            ActionUtils.SafeInvoke(OnCollider2DTriggerStay, coll);
        }

        private void OnTriggerExit2D(Collider2D coll)
        {
            ActionUtils.SafeInvoke(OnCollider2DTriggerExit, coll);
        }
    }
}
